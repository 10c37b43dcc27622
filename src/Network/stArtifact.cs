/*
 * Holds an int flag field, a last-refined ID, an array of ten artifact entries and an array of
 * five ints.
 */
using UnityEngine;

namespace Network
{
    public class stArtifact
    {
        public int nUnlockBitFiled;
        public int nLastRefineArtifactID;
        public stArtifactSub[] arrayArtifact = new stArtifactSub[10];
        public int[] arrayLastRefineAttr = new int[5];
    }
}
