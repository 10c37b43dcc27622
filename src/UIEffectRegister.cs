/*
 * Holds a serialized top flag that the sTop property reads and writes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIEffectRegister : MonoBehaviour
{
	[SerializeField] public bool mTop = true;
	
	public bool sTop
	{
		get { return mTop; }
		set { if (mTop != value) { mTop = value; }
		}
	}
	
}
