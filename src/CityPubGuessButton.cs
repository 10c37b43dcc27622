/*
 * Selectable button that stores an integer index, shows or hides its child selection sprite
 * through isSelect, and allows or blocks clicks by enabling its BoxCollider.
 */
using UnityEngine;

public class CityPubGuessButton : MonoBehaviour {
	private GameObject goSelect;
	private int nIndex;
	
	void Awake()
	{
		Utils.AttachGameObjectByPath(ref goSelect, transform, "sprSelect", false, true);
		Utils.SetActiveSafety(goSelect, false);
	}
	
	public int index
	{
		set{nIndex = value;}
		get{return nIndex;}
	}
	
	public bool isSelect
	{
		set{Utils.SetActiveSafety(goSelect, value);}
	}

	public bool isEnabled
	{
		set
		{
			BoxCollider bc = GetComponent<BoxCollider>();
			if (bc != null)
			{
                bc.enabled = value;
			}
		}
	}
}
