/*
 * Counts CheckLoop calls and returns false once the count reaches 500*100*100, that is 5,000,000.
 */
using UnityEngine;

public class CLoopLimit
{
    int m_nCount        = 0;


    public CLoopLimit()
    {
        m_nCount = 0;
    }

    public bool CheckLoop()
    {
        m_nCount ++;

        if (m_nCount >= 500*100 * 100)
        {
            return false;
        }

        return true;
    }
}
