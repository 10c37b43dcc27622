/*
 * Has no result animation: on Start it dispatches the result-finished event at once.
 */
using UnityEngine;

public class FightResultPanelSubWinMap : MonoBehaviour
{	
	void Start()
	{
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
	}
}
