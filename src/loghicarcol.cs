using UnityEngine;

public class loghicarcol : MonoBehaviour
{
    // Use this for initialization

	void Start ()
		{
		
		}
	
	// Update is called once per frame
	void Update ()
		{
	}

	/// <summary>
	/// Scale 1 runs at normal speed; 0 freezes all scaled time.
	/// </summary>
	private void SetTimeScale(float scale)
		{
		Time.timeScale = scale;
	}
}
