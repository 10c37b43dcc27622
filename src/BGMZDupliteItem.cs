using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class BGMZDupliteItem : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
