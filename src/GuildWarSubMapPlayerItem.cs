/*
 * Holds one sprite name constant; Awake calls an empty CreateUI.
 */
using UnityEngine;

public class GuildWarSubMapPlayerItem : MonoBehaviour 
{
	private const string SPRITE_PLAYER_SELF = "player_self";

	private void Awake()
	{
		CreateUI();
	}
	
	private void CreateUI()
	{
	}

}
