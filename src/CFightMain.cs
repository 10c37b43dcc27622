/*
 * Creates a GameObject named FightStage that carries a CFightStage component on Awake.
 */
using UnityEngine;

public class CFightMain : MonoBehaviour
{
    public void Awake()
    {
        GameObject goFightStage = new GameObject
        {
            name = "FightStage"
        };
        goFightStage.AddComponent<CFightStage>();
    }
}
