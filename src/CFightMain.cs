using UnityEngine;

/// <summary>
/// Creates the battle stage object on Awake, one per Awake call.
/// </summary>
public class CFightMain : MonoBehaviour
{
    public void Awake()
    {
        GameObject gameObject = new GameObject
        {
            name = "FightStage"
        };
        gameObject.AddComponent<CFightStage>();
    }
}
