/*
 * Loads a list of sensitive words from the first column of each CSV row and masks them in text.
 * FilterStr replaces every occurrence of each listed word with "***", working through the list in
 * file order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSensitiveWordsConfig : SingletonConfig<CSensitiveWordsConfig>, IConfigLoader
{
    public string strFileName = "sensitive_words.csv";
    List<string> lstSensitiveWords = new List<string>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
		SingletonConfig<CSensitiveWordsConfig>.LoadConfigData(strFileName);
    }
    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvFile = new CSVFileHelper();
        bool bRet = csvFile.open(buf);
        if (bRet == false)
            return;
        lstSensitiveWords.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in csvFile.mapData)
        {
            CSVFileHelper.stTrunkData temp = pair.Value;
            int nColIndex = 0;
            string strSensitiveWords = temp.GetValue(nColIndex++);
            AppendSensitiveWordsData(strSensitiveWords);
        }
    }
    public void AppendSensitiveWordsData(string strSensitiveWords)
    {
        lstSensitiveWords.Add(strSensitiveWords);
    }
    
    public string FilterStr(string strWord)
    {
        string ChatTipCaveat = "***"; //敏感词替换后的字符
        foreach (string str in lstSensitiveWords)
        {
            // Empty entries are skipped because string.Replace rejects an empty search string.
            // Order matters: with "ab" listed before "abc", the input "abcd" becomes "***cd" and
            // "abc" no longer matches.
            if (!string.IsNullOrEmpty(str) && strWord.IndexOf(str) != -1)
            {
                strWord = strWord.Replace(str, ChatTipCaveat);
            }
        }
        return strWord;
    }
}
