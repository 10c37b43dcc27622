/*
 * Parses CSV bytes into rows of string cells, held in a map keyed by row number starting at 0.
 * open decodes the bytes as UTF-8 and skips the first line. It joins physical lines until their
 * quote count is even, so quoted cells can span lines, then splits each row on commas while
 * rejoining quoted pieces that contain commas. The quote-run helpers decide where a quoted cell
 * starts and ends, and GetHandleData strips the outer quotes and unescapes doubled ones. Callers
 * read the cells through stTrunkData's index getters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CSVFileHelper
{
    public CSVFileHelper()
    {
        m_mapInfo = new Dictionary<int, stTrunkData>();
    }

    Dictionary<int, stTrunkData> m_mapInfo;

    /// <summary>
    /// 获取已经解析的数据
    /// </summary>
    public Dictionary<int, stTrunkData> mapData
    {
        get { return m_mapInfo; }
    }

    /// <summary>
    /// 获得总行数
    /// </summary>
    public int rowAmount
    {
        get { return m_mapInfo.Count; }
    }
    /// <summary>
    /// 把csv文件打开并且解析到内存中,错误会返回false
    /// </summary>
    /// <param name="buf"></param>
    /// <returns></returns>
    public bool open(byte[] buf)
    {
        if (buf == null)
        {
            return false;
        }

        string allFile = Encoding.UTF8.GetString(buf);
        string[] lines = allFile.Split('\n');
        string lineTemp = string.Empty;
        // Starting at 1 drops the first line, so row 0 in the map is the line that follows it.
        for (int i = 1; i < lines.Length; i++)
        {
            string dataLine = lines[i];
            if (dataLine == null)
            {
                break;
            }
            if (dataLine.Length <= 0)
            {
                continue;   //跳出本次循环，继续执行下一次循环
            }
            // lineTemp carries an unfinished row forward. An odd quote count below means a quoted
            // cell continues on the next line, and the newline is put back into it.
            if (lineTemp == string.Empty)
            {
                lineTemp = dataLine;
            }
            else
            {
                lineTemp = lineTemp + "\n" + dataLine;
            }
            stTrunkData newData = null;
            if (IfOddQuota(lineTemp) == false)//n行偶数引号行正常
            {
                if (lineTemp.Length > 0)
                {
                    // Removes carriage returns left at the end by CRLF line endings, since the
                    // split is on newline alone.
                    if (lineTemp[lineTemp.Length - 1] == '\r')
                    {
                        lineTemp = lineTemp.TrimEnd('\r');
                    }
                }
                int startpoint = 0;
                int strlenght = lineTemp.Length;
                newData = new stTrunkData();
                if (newData == null)
                {
                    continue;
                }
                bool blockData = false;
                string splitData = string.Empty;
                for (int n = 0; n < strlenght; n++)
                {
                    // A cell ends at each comma or at the last character, and nlen is the cell's
                    // last index. For "a,b", the comma at 1 gives Substring(0, 1) "a" and the end
                    // at 2 gives Substring(2, 1) "b". A row ending in a comma adds no empty last
                    // cell, because the comma branch runs for that final character.
                    if (lineTemp[n] == ',' || n + 1 == strlenght)
                    {
                        int nlen = 0;
                        if (lineTemp[n] == ',')
                        {
                            nlen = n - 1;
                        }
                        else
                        {
                            nlen = n;
                        }

                        string cellData = lineTemp.Substring(startpoint, nlen - startpoint + 1);
                        startpoint = n + 1;
                        // Inside a quoted cell, the comma that split it is restored, and pieces
                        // are added until one ends in an odd run of quotes.
                        if (blockData)
                        {
                            splitData = splitData + "," + cellData;
                            if (IfOddEndQuota(cellData))
                            {
                                newData.listData.Add(GetHandleData(splitData));
                                blockData = false;
                            }
                        }
                        else
                        {
                            if (IfOddStartQuota(cellData))
                            {
                                // A cell such as "x" is complete on its own: it has an odd run at
                                // each end, an even total and more than two characters. Otherwise
                                // a quoted cell has started, and the following pieces are joined
                                // to it.
                                if (IfOddEndQuota(cellData) && cellData.Length > 2 && IfOddQuota(cellData) == false)
                                {
                                    newData.listData.Add(GetHandleData(cellData));
                                    blockData = false;
                                }
                                else
                                {
                                    blockData = true;
                                    splitData = cellData;
                                }
                            }
                            else
                            {
                                newData.listData.Add(GetHandleData(cellData));
                            }
                        }
                    }
                }//end for
                // A quoted cell still open at the end of a row fails the whole parse, and rows
                // already added stay in the map.
                if (blockData)
                {
                    Debug.LogError("Read CSV Error");
                    return false;
                }
                if (newData != null)
                {
                    // Keys are the running count, so rows are numbered 0, 1, 2 in file order.
                    m_mapInfo.Add(m_mapInfo.Count, newData);
                }
                newData = null;
                lineTemp = string.Empty;
            }//一行结束
        }//for每一行结束
        return true;
    }

    /// <summary>
    /// 根据行索引获得数据
    /// </summary>
    /// <param name="nIndex"></param>
    /// <returns></returns>
    public bool getRowDataByIndex(int nIndex, ref stTrunkData refData)
    {
        // Indexes outside 0 to row count minus 1 return false and leave refData as it was.
        if (nIndex >= mapData.Count || nIndex < 0)
        {
            return false;
        }
        bool bKeyContains = mapData.ContainsKey(nIndex);
        if (!bKeyContains)
        {
            return false;
        }
        refData = mapData[nIndex];
        return bKeyContains;
    }

    /// <summary>
    /// 根据某一行（行索引），某一列（列索引）的数据
    /// </summary>
    /// <returns></returns>
    public bool getDataByRowIndexAndColIndex(int nRowIndex, int nColIndex, ref string refData)
    {
        bool bRet = false;
        stTrunkData data = new stTrunkData();
        bRet = getRowDataByIndex(nRowIndex, ref data);
        if (bRet == false)
        { 
            return false;
        }
        // Checks the column range, and the loop below then returns the cell at nColIndex.
        if (nColIndex >= data.listData.Count || nColIndex < 0)
        { 
            return false;
        }
        for (int i = 0; i < data.listData.Count; ++i)
        {
            if (i == nColIndex)
            {
                refData = data.listData[i];
                return true;
            }
        }
        return false;
    }

    //判断该行数据是否存在奇数个引号
    private bool IfOddQuota(string dataLine)
    {
        int total = 0;
        for (int t = 0; t < dataLine.Length; t++)
        {
            if (dataLine[t] == '"')
            {
                total++;
            }

        }

        bool bOdd = false;
        if (total % 2 == 1)
        {
            bOdd = true;
        }
        return bOdd;

    }

    //判断一个单元数据是否存在右侧倾斜的奇数个引号
    private bool IfOddEndQuota(string dataCell)    //dataCell代表的是csv文件单元格  例如，（“”,）
    {
        
        int total = 0;
        // Counts only the run of quotes at the end of the cell, stopping at the first other
        // character, so a"" has a run of two.
        for (int t = dataCell.Length - 1; t >= 0; t--)
        {
            if (dataCell[t] == '"')
            {
                total++;    //total一直作为一个统计值的存在
            }
            else
            {
                break;
            }
        }

        bool bOdd = false;
        if (total % 2 == 1)
        {
            bOdd = true;
        }
        return bOdd;

    }

    //左侧倾斜引号的判断
    private bool IfOddStartQuota(string dataCell)    //dataCell代表的是csv文件单元格    例如，（“”,）
    {
        int total = 0;
        // Counts only the leading run of quotes, so the cell "" has an even run and is not treated
        // as the start of a quoted cell.
        for (int t = 0; t < dataCell.Length; t++)
        {
            if (dataCell[t] == '"')
            {
                total++;    //对dataCell的统计（初值为0）
            }
            else
            {
                break;
            }
        }
        bool bOdd = false;    //统计结果为偶数时返回false

        if (total % 2 == 1)    //在total为奇数时判断，返回true
        {
            bOdd = true;
        }
        return bOdd;

    }

    private string GetHandleData(string fileCellData)
    {
        if (fileCellData == string.Empty)
            return string.Empty;

        // With an odd run at both ends, the outer quotes are cut and doubled quotes become single,
        // so the cell "a""b" becomes a"b. An odd start without an odd end gives an empty string.
        if (IfOddStartQuota(fileCellData))
        {
            if (IfOddEndQuota(fileCellData))
            {
                return fileCellData.Substring(1, fileCellData.Length - 2).Replace("\"\"", "\"");
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            // A cell beginning with an even run of quotes is still stripped when at least two
            // characters long.
            if (fileCellData.Length >= 2 && fileCellData[0] == '"')
            {
                return fileCellData.Substring(1, fileCellData.Length - 2).Replace("\"\"", "\"");
            }
            else
            {
                return fileCellData;
            }
        }
    }

    public class stTrunkData
    {
        public List<string> listData;
        public stTrunkData()
        {
            listData = new List<string>();
        }

        public string GetValue(int nIndex)
        {
            // An index past the last cell returns an empty string instead of throwing.
            if (nIndex < listData.Count)
            {
                return listData[nIndex];
            }

            return string.Empty;
        }

        public int GetValueI(int nIndex)
        {
            // An empty or missing cell reads as 0, and text that is not a number makes
            // Convert.ToInt32 throw a FormatException.
            string value = GetValue(nIndex);
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToInt32(value);
            }

            return 0;
        }

        public long GetValueL(int nIndex)
        {
            // Works like GetValueI but returns a 64-bit result from Convert.ToInt64.
            string value = GetValue(nIndex);
            if (!string.IsNullOrEmpty(value))
            {
                return Convert.ToInt64(value);
            }

            return 0;
        }

    }
}
