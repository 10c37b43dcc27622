/*
 * Holds a corps reward of TYPE 1 or 2, along with user experience, a second experience value and a
 * donation amount.
 */
using UnityEngine;

public class stCorpFireAward
{
    // 奖励类型
    public enum TYPE
    {
        TYPE_FIRE                       = 1,    // 解雇
        TYPE_PRACTICE                   = 2,    // 修炼
    }

    public byte ucType;
    public int nUserExp;
    public int nTiteExp;
    public int nCorpsDonate;
}
