/*
 * Builds random character names from a CSV of word pieces. LoaderSuccess first clears the surname,
 * male and female lists, so a reload does not mix old and new words. It then sorts each parsed row
 * into one list by nType and drops rows of any other type. GetRandomName returns an empty string
 * when no surnames were loaded, and otherwise hands off to a name builder that joins a random
 * surname with a random given-name word.
 */
using System.Collections.Generic;
using UnityEngine;

public class CNameConfig : SingletonConfig<CNameConfig>, IConfigLoader
{
    public const int TYPE_SUR_NAME = 1;
    public const int TYPE_MALE_NAME = 2;
    public const int TYPE_FEMALE_NAME = 3;

    public string strFileName = "name.csv";
    private List<CNameUnitConfig> surList = new List<CNameUnitConfig>();
    private List<CNameUnitConfig> maleList = new List<CNameUnitConfig>();
    private List<CNameUnitConfig> femaleList = new List<CNameUnitConfig>();

    /// <summary>
    /// One shared generator serves both name builders; r.Next(0, n) returns an index from 0 to n-1.
    /// </summary>
    System.Random r = new System.Random();
    public CNameConfig()
    { }

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csvHelper = new CSVFileHelper();
        bool bSuccess = csvHelper.open(buf);

        if (!bSuccess)
        {
            return;
        }

        surList.Clear();
        maleList.Clear();
        femaleList.Clear();
        foreach (var item in csvHelper.mapData)
        {
            CNameUnitConfig unit = new CNameUnitConfig();
            unit.Init(item.Value);
            if (unit.nType == TYPE_SUR_NAME)
            {
                surList.Add(unit);
            }
            else if (unit.nType == TYPE_MALE_NAME)
            {
                maleList.Add(unit);
            }
            else if (unit.nType == TYPE_FEMALE_NAME)
            {
                femaleList.Add(unit);
            }
        }
    }

    public string GetRandomName()
    {
        if (surList.Count <= 0)
        {
            return string.Empty;
        }

        bool bMale = Mathf.Round(2) > 1;
        if (bMale)
        {
            return GetNewMaleName();
        }
        else
        {
            return GetNewFemaleName();
        }

    }

    public string GetNewMaleName()
    {
        bool bDouble = true;
        // Example: with 4 surnames and 6 male words, indexName falls in 0..3 and indexString1 in
        // 0..5, and the returned name is surList[indexName].strWord followed by
        // maleList[indexString1].strWord.
        int indexName = r.Next(0, surList.Count);
        int indexString1 = r.Next(0, maleList.Count);
        int indexString2 = r.Next(0, maleList.Count);
        return bDouble ? surList[indexName].strWord + maleList[indexString1].strWord : surList[indexName].strWord + maleList[indexString1].strWord + maleList[indexString2].strWord;
    }

    public string GetNewFemaleName()
    {
        bool bDouble = true;
        int indexName = r.Next(0, surList.Count);
        int indexString1 = r.Next(0, femaleList.Count);
        int indexString2 = r.Next(0, femaleList.Count);
        return bDouble ? surList[indexName].strWord + femaleList[indexString1].strWord : surList[indexName].strWord + femaleList[indexString1].strWord + femaleList[indexString2].strWord;
    }
}
