/*
 * Draws one tower on the guild-war map: its level sprite and name, who occupies it, and an attack
 * or defend mark. SetData fills in the tower and its owner, and bMark shows or hides a mark whose
 * sprite depends on that owner. Every item listens to the same two mark events, so one broadcast
 * updates all towers at once; clicking a tower broadcasts its tower and corps IDs.
 */
using System;
using UnityEngine;

public class GuildWarSubMapTowerItem : MonoBehaviour
{
    private const string SPRITE_TOWER                                                 = "tower_{0}";
    private const string SPRITE_SELF                                                  = "tower_self";
    private const string SPRITE_ENEMY                                                 = "tower_enemy";
    private const string SPRITE_MARK_ATK                                              = "mark_atk";
    private const string SPRITE_MARK_DEF                                              = "mark_def";

    private int     m_nTowerID;
    private Int64   m_nCorpsID;

    private UISprite m_spriteMark;
    private UISprite m_spriteTower;
    private UISprite m_spriteOccupy;

    private UILabel m_labelName;

    private bool    m_bMark;

    public Int64 nCorpsID
    {
        get { return m_nCorpsID; }
    }

    /// <summary>
    /// nTowerID defaults to -1, and any value outside 0..6 keeps the earlier tower ID, name and
    /// sprite, so a call with only a corps ID refreshes ownership alone. Corps 0 gives the enemy
    /// sprite tinted black, another corps the white enemy sprite, and the player's own corps the
    /// self sprite.
    /// </summary>
    public void SetData(Int64 nCorpsID, int nTowerID = -1)
    {
        m_nCorpsID = nCorpsID;
        if (nTowerID >= 0 && nTowerID <= 6)
        {
            m_nTowerID = nTowerID;
            int nLevel = CData.guildwar.GetTowerLevel(m_nTowerID);
            m_labelName.text = CData.guildwar.GetTowerName(m_nTowerID);
            m_spriteTower.spriteName = string.Format(SPRITE_TOWER, nLevel);
            m_spriteTower.MakePixelPerfect();
        }

        if (m_nCorpsID == 0)
        {
            m_spriteOccupy.spriteName = SPRITE_ENEMY;
            m_spriteOccupy.color = Color.black;
        }
        else if (m_nCorpsID != CData.playerInfo.nCorpsID)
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

    /// <summary>
    /// Setting the value shows the mark at full alpha or hides it at alpha 0; a visible mark reads
    /// attack for unowned or enemy towers and defend for the player's own towers.
    /// </summary>
    public bool bMark
    {
        get { return m_bMark; }
        set
        {
            m_bMark = value;
            if (m_spriteMark != null)
            {
                if (m_bMark)
                {
                    if (m_nCorpsID == 0 || m_nCorpsID != CData.playerInfo.nCorpsID)
                    {
                        m_spriteMark.spriteName = SPRITE_MARK_ATK;
                    }
                    else
                    {
                        m_spriteMark.spriteName = SPRITE_MARK_DEF;
                    }
                    m_spriteMark.alpha = 1f;
                }
                else
                {
                    m_spriteMark.alpha = 0f;
                }
            }
        }
    }

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("event_guild_war_map_mark_tower_attack", OnEventMarkAttack);
        EventDispatcher.GameWorld.Regist("event_guild_war_map_mark_tower_defend", OnEventMarkDefend);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_guild_war_map_mark_tower_attack", OnEventMarkAttack);
        EventDispatcher.GameWorld.UnRegist("event_guild_war_map_mark_tower_defend", OnEventMarkDefend);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_spriteTower, transform, "SpriteTower");
        Utils.AttachComponentByPath(ref m_spriteOccupy, transform, "SpriteOccupy");
        Utils.AttachComponentByPath(ref m_spriteMark, transform, "SpriteMark");
        // The mark starts hidden until bMark is set.
        m_spriteMark.alpha = 0f;
        Utils.AttachComponentByPath(ref m_labelName, transform, "LabelName");
        Utils.UIOnClick(gameObject, OnClickTower);
    }

    /// <summary>
    /// Sends the tower and corps IDs with the show-command event; m_nTowerID is 0 if SetData never
    /// received a valid tower.
    /// </summary>
    private void OnClickTower(GameObject go)
    {
        int nPosition = CData.corps.GetMyPosition();
        EventDispatcher.GameWorld.DispatchEvent("event_guild_war_map_show_command", m_nTowerID, m_nCorpsID);
    }

    /// <summary>
    /// Every item receives this event: the matching tower is marked and all others are cleared,
    /// including defend marks on the player's own towers.
    /// </summary>
    private object OnEventMarkAttack(params object[] objs)
    {
        int nTowerID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nTowerID == m_nTowerID)
        {
            bMark = true;
        }
        else
        {
            bMark = false;
        }
        return null;
    }

    /// <summary>
    /// Only marks on the player's own towers are cleared, so an attack mark on an enemy tower
    /// survives. Example: with tower 2 (enemy, marked) and tower 4 (own), a defend event for 4
    /// marks 4 and leaves 2 marked.
    /// </summary>
    private object OnEventMarkDefend(params object[] objs)
    {
        int nTowerID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nTowerID == m_nTowerID)
        {
            bMark = true;
        }
        else if (m_nCorpsID == CData.playerInfo.nCorpsID && m_bMark)
        {
            bMark = false;
        }
        return null;
    }
}
