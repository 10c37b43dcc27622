/*
 * Link sprites are clones of the SpriteLink template, which Awake moves to the UI manager's
 * disabled-load position. Each redraw destroys the previous clones before creating new ones, so
 * repeated replies do not stack lines.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws one line sprite between each castle and its front castle. The links are drawn again on
/// every all-castles reply.
/// </summary>
public class GuildWarPanelSubLink : MonoBehaviour
{
	const float WAIT_TIME = 0.1f;
	GameObject m_goLink;
	List<int> m_lstCastleID;
	List<GameObject> m_lstLink = new List<GameObject>();

	/// <summary>
	/// Castle IDs are read from config on first use and read again whenever the list is null or
	/// empty.
	/// </summary>
	List<int> lstCastleID
	{
		get
		{
			if ((m_lstCastleID == null) || (m_lstCastleID.Count == 0))
			{
				m_lstCastleID = CConfig.CorpsCastle.GetCastleIDList();
			}

			return m_lstCastleID;
		}
	}

	void Awake()
	{		
		Utils.AttachGameObjectByPath(ref m_goLink, this.transform, "SpriteLink", false, true);
		m_goLink.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

		EventDispatcher.GameWorld.Regist("event_query_corps_all_castles_list_info", this.OnEventQueryAllCastle);		
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("event_query_corps_all_castles_list_info", this.OnEventQueryAllCastle);		
	}


	object OnEventQueryAllCastle(params object[] objs)
	{
		UpdateLink();
		return null;
	}
	

	void UpdateLink()
	{
		if (lstCastleID != null && lstCastleID.Count > 0)
		{
			UpdateLinkCourtine();
		}
	}


	void UpdateLinkCourtine()
	{
		// Clones from the previous reply are destroyed first; clones without a sprite were still
		// added to the list and are removed here as well.
		for (int i = 0; i < m_lstLink.Count; ++i)
		{
			if (m_lstLink[i] != null)
			{
				Destroy(m_lstLink[i]);
			}
		}
		m_lstLink.Clear();

		for (int n = 0; n < lstCastleID.Count; ++n)
		{
			int nCastleID = lstCastleID[n];
			CCorpsCastleUnitConfig configCastle = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(nCastleID);

			if (configCastle == null)
			{
				continue;
			}

			int nFrontID = configCastle.nFrontCastleID;
			CCorpsCastleUnitConfig configCastleFront = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(nFrontID);

			// A castle whose front castle has no config entry gets no line.
			if (configCastleFront == null)
			{
				continue;
			}
			

			Vector2 posCastle = new Vector2(configCastle.nX * 0.001f, configCastle.nY * 0.001f);
			Vector2 posCastleFront = new Vector2(configCastleFront.nX * 0.001f, configCastleFront.nY * 0.001f);
			float distance = Vector2.Distance(posCastle, posCastleFront);
			//左-右
			bool bLeftToRight = false;
			// True when one end is left of and above the other; the angle is then negated.
			if ((posCastle.x < posCastleFront.x && posCastle.y > posCastleFront.y) ||
				(posCastle.x > posCastleFront.x && posCastle.y < posCastleFront.y))
			{
				bLeftToRight = true;
			}
			
			// The angle is asin(|dy| / distance) in degrees, rounded. For a castle at (0,0) with
			// its front at (30,40), the distance is 50 and asin(0.8) gives 53. With the front at
			// (30,-40), the castle is left of and above it, so the angle becomes -53. The sprite
			// goes at the midpoint, with width (int)50.
			float fSinScaleValue = Mathf.Abs(posCastle.y - posCastleFront.y);
			float fAngleZ = 0;

			if (distance != 0.0f)
			{				
				
				fAngleZ = Mathf.Round(Mathf.Asin(fSinScaleValue / distance) / Mathf.PI * 180);
			}

			if (bLeftToRight)
			{
				fAngleZ = -fAngleZ;
			}

			Vector3 posCenter = new Vector3((posCastle.x + posCastleFront.x) * 0.5f, 
				                            (posCastle.y + posCastleFront.y) * 0.5f, 
				                            0.0f);

			GameObject go = NGUITools.AddChild(this.gameObject, m_goLink);

			if (go == null)
			{
				continue;
			}

			m_lstLink.Add(go);

			UISprite sprite = go.GetComponent<UISprite>();

			if (sprite == null)
			{
				continue;
			}

			sprite.transform.localPosition = posCenter;
			sprite.transform.localRotation = Quaternion.Euler(0, 0, fAngleZ);

			sprite.width = (int)distance;

            // A line is white only when one of its ends is the guild's held castle; with no held
            // castle, every line is black.
            if (CData.guildwar.nCorpCastleID == 0)
            {
                sprite.color = Color.black;
            }
            else if (nCastleID == CData.guildwar.nCorpCastleID || nFrontID == CData.guildwar.nCorpCastleID)
            {
                sprite.color = Color.white;
            }
            else
            {
                sprite.color = Color.black;
            }
		}
	}
}
