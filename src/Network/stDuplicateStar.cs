/*
 * Wraps a list of stDuplicateStarSub entries that is created empty with each instance, so callers
 * can add to it at once.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 副本评星
    // </sumary>  
    public class stDuplicateStar
    {
        public stDuplicateStar()
        {
        }
        
       public System.Collections.Generic.List<Network.stDuplicateStarSub> lstDuplicateStar = new System.Collections.Generic.List<Network.stDuplicateStarSub> ();
    }
}
