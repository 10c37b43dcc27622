/*
 * Holds guide progress as a single string, strNewbieGuide.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 新手引导过程操作
    // </sumary>  
    public class stNewGuideProcessOpt
    {
        public stNewGuideProcessOpt()
        {
        }

        public string strNewbieGuide;
    }
}
