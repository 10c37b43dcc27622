/*
 * Holds a list of AwardInfo entries for one-key mail, created empty with each instance.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 一键邮件信息
    // </sumary>  
    public class stOneKeyMailInfo
    {
        public stOneKeyMailInfo()
        {
        }

        
         public System.Collections.Generic.List<AwardInfo> awardList = new System.Collections.Generic.List <AwardInfo>();
    }
}
