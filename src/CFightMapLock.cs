/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	战斗动作-机关物件
*********************************************************************/
using UnityEngine;

/// <summary>
/// Map lock object; Init does nothing and no behaviour is attached here.
/// </summary>
public class CFightMapLock : MonoBehaviour
{
    public int id;

    public void Init()
    {

    }
}
