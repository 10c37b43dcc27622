/*
 * Marks one tower on the guild war minimap. A tower level picks the tower sprite, and the
 * occupying corps ID picks the occupy sprite and its tint relative to the player's own corps. Get
 * attaches or reuses the component, and Awake resolves both child sprites, which SetData needs
 * before it can run.
 */
using UnityEngine;

public class GuildWarHUDSubMiniMapSubTower : MonoBehaviour
{
    const string SPRITE_TOWER = "tower_{0}";
    const string SPRITE_SELF = "tower_self";
    const string SPRITE_ENEMY = "tower_enemy";

    long            m_nCorpsID      = 0;
    UISprite        m_spriteTower   = null;
    UISprite        m_spriteOccupy  = null;

    /// <summary>
    /// Returns the existing component or adds one; a null GameObject yields null. When it is added
    /// on an active object, Awake runs inside AddComponent, so the sprites are ready when this
    /// returns.
    /// </summary>
    static public GuildWarHUDSubMiniMapSubTower Get(GameObject go)
    {
        GuildWarHUDSubMiniMapSubTower script = null;
        if(go != null)
        {
            script = go.GetComponent<GuildWarHUDSubMiniMapSubTower>();
            if(script == null)
            {
                script = go.AddComponent<GuildWarHUDSubMiniMapSubTower>();
            }
        }
        return script;
    }

    public long
    nCorpsID
    {
        get { return m_nCorpsID; }
    }

    public void
    SetData(long nCorpsID, int nTowerID = -1)
    {
        m_nCorpsID = nCorpsID;
        // The default of -1 skips this, leaving the tower sprite unchanged.
        if(nTowerID >= 0 && nTowerID <= 6)
        {
            int nLevel = CData.guildwar.GetTowerLevel(nTowerID);
            m_spriteTower.spriteName = string.Format(SPRITE_TOWER, nLevel);
        }

        // A corps ID of 0 gets the enemy sprite tinted black, any other foreign corps gets the
        // white enemy sprite, and the player's own corps gets the self sprite.
        if(m_nCorpsID == 0)
        {
            m_spriteOccupy.spriteName = SPRITE_ENEMY;
            m_spriteOccupy.color = Color.black;
        }
        else if(m_nCorpsID != CData.playerInfo.nCorpsID)
        {
            m_spriteOccupy.spriteName = SPRITE_ENEMY;
            m_spriteOccupy.color = Color.white;
        }
        else
        {
            m_spriteOccupy.spriteName = SPRITE_SELF;
            m_spriteOccupy.color = Color.white;
        }
    }

	void Awake ()
    {
        CreateUI();
	}

    void CreateUI()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_spriteTower, transform, "SpriteTower");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteOccupy, transform, "SpriteOccupy");
    }
}
