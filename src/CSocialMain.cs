/*
 * On Awake, creates a "SocialStage" GameObject and adds a CSocialStage component to it.
 */
using UnityEngine;

public class CSocialMain : MonoBehaviour {

    public void Awake()
    {
        GameObject gameObject = new GameObject();
        gameObject.name = "SocialStage";
        gameObject.AddComponent<CSocialStage>();
    }
}
