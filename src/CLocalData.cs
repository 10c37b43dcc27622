/*
 * Plain settings holder: two sound switches on by default, one flag, three integers.
 */
using UnityEngine;

public class CLocalData
{
    public bool bSound = true;
    public bool bSoundEffect = true;
    public bool bFirstLose = false;
    public int nDefinition = 0;
    public int nStrengthLimitTime = 0;
    public int nProactivePointLimitTime = 0;
}
