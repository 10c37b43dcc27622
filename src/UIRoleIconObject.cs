/*
 * Draws a role or monster portrait: face texture, quality background, level label, HP fill,
 * selection highlight, name and a row of up to seven stars. CreateUI fetches the child widgets
 * once, guarded by m_bCreateUI, and Awake or the first data setter triggers it. Each data setter
 * stores its value and calls an Update method for its widget. Some setters cascade: roleID reads
 * role data and sets type, level, face, stars, rank and name, roleType reads its config,
 * monsterType sets the face and resets rank, and rank overwrites the quality background.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRoleIconObject : MonoBehaviour
{
    [SerializeField]
    private int m_roleTypeID = 0;
    private long m_roleID = 0;
    private int m_roleQuality = 0;
    [SerializeField]
    private int m_monsterType = 0;
    [SerializeField]
    private int m_lookFace = 0;
    private int m_roleLevel = 0;
    [SerializeField]
    private int m_roleRank = 0;
    private int m_roleStar = 0;
    private float m_roleHp = 0;
    private bool m_bGrayModel = false;
    private bool m_bSelect = false;
    private UIWidget m_widget = null;
    private UISprite m_spriteBg = null;
    private UITexture m_textureFace = null;
    private UILabel m_labelLevel = null;
    private UISprite m_spriteSelect = null;
    private UISprite m_spriteHp = null;
    private UILabel m_labelName = null;
    private string m_roleName = string.Empty;
    /// <summary>
    /// True until CreateUI has run. Setters check it so the child lookup happens once.
    /// </summary>
    private bool m_bCreateUI = true;
    private bool m_bActive = true;
    private UISprite m_spriteAptitude = null;
    private GameObject m_goStar = null;
    /// <summary>
    /// Seven star sprites, taken from the children Star0 to Star6 under the "Star" object.
    /// </summary>
    private UISprite[] m_listStar = new UISprite[7];
    /// <summary>
    /// For a star count n from 1 to 7, entry n-1 holds the first star's position. The matching
    /// entry of listStarXSapce holds the horizontal step used by UpdateRoleStar.
    /// </summary>
    private List<Vector3> listStarInitVec = new List<Vector3>();
    private List<int> listStarXSapce = new List<int>();

    void Awake()
    {
        InitStarPos();
        if (m_bCreateUI)
        {
            CreateUI();
        }
    }
    private void InitStarPos()
    {
        // Each start and step pair spreads the row around x = 0. For example, 3 stars start at -19
        // with a step of 19, giving -19, 0 and 19.
        listStarInitVec.Add(new Vector3(0f, -8f, 0f));
        listStarXSapce.Add(0);
        listStarInitVec.Add(new Vector3(-9f, -8f, 0f));
        listStarXSapce.Add(18);
        listStarInitVec.Add(new Vector3(-19f, -8f, 0f));
        listStarXSapce.Add(19);
        listStarInitVec.Add(new Vector3(-28f, -8f, 0f));
        listStarXSapce.Add(19);
        listStarInitVec.Add(new Vector3(-33f, -8f, 0f));
        listStarXSapce.Add(17);
        listStarInitVec.Add(new Vector3(-35f, -8f, 0f));
        listStarXSapce.Add(14);
        listStarInitVec.Add(new Vector3(-32f, -8f, 0f));
        listStarXSapce.Add(11);

    }
    /// <summary>
    /// 角色类型
    /// </summary>
    public int roleType
    {
        get
        {
            return m_roleTypeID;
        }
        set
        {
            m_roleTypeID = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateRoleType();
        }
    }

    /// <summary>
    /// 角色ID
    /// </summary>
    public long roleID
    {
        get
        {
            return m_roleID;
        }
        set
        {
            m_roleID = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateRoleID();
        }
    }

    /// <summary>
    /// 角色品质
    /// </summary>
    public int roleQuality
    {
        get
        {
            return m_roleQuality;
        }
        set
        {
            m_roleQuality = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateQuery();
        }
    }

	/// <summary>
	/// 怪物ID
	/// </summary>
	public int monsterType
	{
		get
		{
			return m_monsterType;
		}
		set
		{
			m_monsterType = value;
			if (m_bCreateUI)
			{
				CreateUI();
			}
			UpdateMonsterType();
		}
	}

    /// <summary>
    /// 角色血量
    /// </summary>
    public float roleHp
    {
        get
        {
            return m_roleHp;
        }
        set
        {
            m_roleHp = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateRoleHp();
        }
    }

    /// <summary>
    /// 是否为灰色模式
    /// </summary>
    public bool bGrayModel
    {
        get
        {
            return m_bGrayModel;
        }
        set
        {
            m_bGrayModel = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateGrayModel();
        }
    }

    /// <summary>
    /// 外观ID
    /// </summary>
    public int lookFace
    {
        get
        {
            return m_lookFace;
        }
        set
        {
            // Only a changed value does anything, so setting the same face again neither reloads
            // nor clears the texture.
            if (value != m_lookFace)
            {
                m_lookFace = value;
                if (m_bCreateUI)
                {
                    CreateUI();
                }
                // A face of zero or less clears the texture instead of starting a load.
                if (m_lookFace > 0)
                {
                    UpdateLookFace();
                }
                else
                {
                    m_textureFace.mainTexture = null;
                }
            }
        }
    }

    /// <summary>
    /// 角色等级
    /// </summary>
    public int roleLevel
    {
        get
        {
            return m_roleLevel;
        }
        set
        {
            m_roleLevel = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateRoleLevel();
        }
    }

    /// <summary>
    /// 角色选择
    /// </summary>
    public bool bSelect
    {
        get
        {
            return m_bSelect;
        }
        set
        {
            m_bSelect = value;
            UpdateSelectState();
        }
    }

    /// <summary>
    /// 是否可响应
    /// </summary>
    public bool bEnabled
    {
        set
        {
            // Only the collider is toggled, so input stops while the visuals stay unchanged.
            BoxCollider collide = GetComponent<BoxCollider>();
            if (collide != null)
            {
                collide.enabled = value;
            }
        }
    }

    /// <summary>
    /// 角色名
    /// </summary>
    public string roleName
    {
        get
        {
            return m_roleName;
        }
        set
        {
            m_roleName = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            UpdateRoleName();
        }
    }
	/// <summary>
	/// 角色的进阶
	/// </summary>
	public int roleRank
	{
		set
		{
			m_roleRank = value;
			if(m_bCreateUI)
			{
				CreateUI();
			}
			UpdateRoleRank();
		}
	}

	public int roleStar
	{
		set
		{	
			m_roleStar = value;
			if(m_bCreateUI)
			{
				CreateUI();
			}
			UpdateRoleStar();
		}
	}
    /// <summary>
    /// 创建界面
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UIWidget>(ref m_widget, this.transform, null, false, true);
        Utils.AttachComponentByPath<UISprite>(ref m_spriteBg, this.transform, null, false, false);
        // Optional widgets found here start hidden (alpha 0) or empty. The data setters make them
        // visible later.
        Utils.AttachComponentByPath<UITexture>(ref m_textureFace, this.transform, "TextureRoleFace", false, false);
        if (m_textureFace != null)
        {
            m_textureFace.mainTexture = null;
        }
        Utils.AttachComponentByPath<UISprite>(ref m_spriteAptitude, this.transform, "sprApt", false, false);
        if (m_spriteAptitude != null)
        {
            m_spriteAptitude.alpha = 0;
        }
        Utils.AttachComponentByPath<UILabel>(ref m_labelLevel, this.transform, "LabelLevel", false, false);
        if (m_labelLevel != null)
        {
            m_labelLevel.alpha = 0;
        }
        Utils.AttachComponentByPath<UISprite>(ref m_spriteSelect, this.transform, "SpriteSelect", false, false);
        if (m_spriteSelect != null)
        {
            m_spriteSelect.alpha = 0;
            if (m_textureFace != null)
            {
                int nDepth = m_textureFace.depth;
                // The selection sprite is drawn one depth above the face and the stars from two
                // above, so both overlay the portrait.
                m_spriteSelect.depth = nDepth + 1;
            }
        }
        Utils.AttachComponentByPath<UISprite>(ref m_spriteHp, this.transform, "SpriteHp", false, false);
        if (m_spriteHp != null)
        {
            m_spriteHp.alpha = 0;
        }
        Utils.AttachComponentByPath<UILabel>(ref m_labelName, this.transform, "LabelName", false, false);
        if (m_labelName != null)
        {
            m_labelName.text = null;
        }
        Utils.AttachGameObjectByPath(ref m_goStar, this.transform, "Star", false, false);
        Utils.SetActiveSafety(m_goStar, false);
        if (null != m_goStar)
        {
            for (int index = 0; index < 7; index++)
            {
                // The lookup result is checked, so only stars that were found are hidden here.
                if (Utils.AttachComponentByPath<UISprite>(ref m_listStar[index], m_goStar.transform, "Star" + index, false, false))
                {
                    m_listStar[index].alpha = 0;
                }              
            }
            if (m_listStar.Length > 0 && m_textureFace != null)
            {
                int nDepth = m_textureFace.depth;
                for (int i = 0; i < m_listStar.Length; i++)
                    m_listStar[i].depth = nDepth + i + 2;
            }
        }
        // Cleared last, so later setters skip the whole lookup.
        m_bCreateUI = false;
    }

    /// <summary>
    /// Shows or hides the level label and HP bar directly. A later nonzero roleLevel, or any roleHp
    /// value, can make them visible again.
    /// </summary>
    public void SetWidgetViewable(bool bViewLevel, bool bViewHpBar)
    {
        if (m_bCreateUI)
        {
            CreateUI();
        }
        if (m_labelLevel != null)
        {
            m_labelLevel.alpha = bViewLevel ? 1 : 0;
        }
        if (m_spriteHp != null)
        {
            m_spriteHp.alpha = bViewHpBar ? 1 : 0;
        }
    }

    /// <summary>
    /// 更新角色类型属性
    /// </summary>
    private void UpdateRoleType()
    {
        CRoleTypeUnitConfig config = null;
        // A type ID of zero skips the lookup and falls into the reset branch.
        if (m_roleTypeID != 0)
        {
            config = CConfig.RoleType.GetRoleTypeByID(m_roleTypeID);
        }
        if (config != null)
        {

            // These go through the public setters, so each one runs its own update. roleRank = 0
            // also recomputes the quality background from rank 0.
            lookFace = config.nLookFace;
            roleName = config.strName;
			roleStar = config.RoleStar;
			roleRank = 0;
            if (m_spriteAptitude != null)
            {
                m_spriteAptitude.alpha = 1;
                m_spriteAptitude.spriteName = Utils.GetRoleAptitudeImageName(m_roleTypeID);
                // MakePixelPerfect can change the transform scale, so the scale is saved and
                // restored while the sprite still takes its pixel size.
                Vector3 scale = m_spriteAptitude.transform.localScale;
                m_spriteAptitude.MakePixelPerfect();
                m_spriteAptitude.transform.localScale = scale;
            }
        }
        else
        {
            lookFace = 0;
            roleName = string.Empty;
			roleStar = 0;
			roleRank = 0;
            if (m_spriteAptitude != null)
            {
                m_spriteAptitude.alpha = 0;
            }
        }

        config = null;
    }

    /// <summary>
    /// 更新角色ID属性
    /// </summary>
    private void UpdateRoleID()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(m_roleID);
        if (roleData != null)
        {
            // roleType is set first because its setter resets face, name, stars and rank from the
            // type config. The lines after it override those with this role's own values.
            this.roleType = roleData.nTypeID;
            this.roleLevel = roleData.nLevel;
            this.lookFace = roleData.nLookface;
			this.roleStar = roleData.RoleStar;
			this.roleRank = roleData.nRank;
			// The display name is rebuilt from the type ID and rank rather than taken from the
			// type config.
			this.roleName = CStringUtils.GetRoleName(roleData.nTypeID, 2, roleData.nRank);
        }
        else
        {
            // With no role found, setting roleType to 0 also clears the face and stars through its
            // reset branch.
            this.roleType = 0;
            this.roleLevel = 0;
			this.roleRank = 0;
            this.roleName = string.Empty;
        }
    }

    /// <summary>
    /// 更新怪物类型
    /// </summary>
	private void UpdateMonsterType()
	{
		CMonsterDataUnitConfig config = CConfig.MonsterData.GetMonsterTypeByID(m_monsterType);
		if (config != null)
		{	
			this.lookFace = config.nLookface;
		}
		else
		{
			this.lookFace = 0;
		}
		// Monsters always end with rank 0, which also resets the quality background.
		this.roleRank = 0;
	}

    /// <summary>
    /// 更新角色品质属性
    /// </summary>
    private void UpdateQuery()
    {
        if (m_spriteBg != null)
        {
            m_spriteBg.spriteName = CStringUtils.GetHudRoleBackgroundByQuality(m_roleQuality);
        }
    }

    /// <summary>
    /// 更新灰度模式属性
    /// </summary>
    private void UpdateGrayModel()
    {
        if (m_textureFace != null)
        {
            // Gray mode tints both the face and the background black; white restores their normal
            // colours.
            m_textureFace.color = m_bGrayModel ? Color.black : Color.white;
        }
        if (m_spriteBg != null)
        {
            m_spriteBg.color = m_bGrayModel ? Color.black : Color.white;
        }
    }

    /// <summary>
    /// 更新角色等级属性
    /// </summary>
    public void UpdateRoleLevel()
    {
        if (m_labelLevel != null)
        {
            // A level of 0 hides the label instead of showing a zero level.
            if (m_roleLevel != 0)
            {
                m_labelLevel.alpha = 1;
                m_labelLevel.text = CConfig.CString.FormatStr("comm_level_en", m_roleLevel);
            }
            else
            {
                m_labelLevel.alpha = 0;
            }
        }
    }

    /// <summary>
    /// 更新形象属性
    /// </summary>
    private void UpdateLookFace()
    {
        // The old texture is cleared before the load starts. The completion event name is built
        // from this instance's hash code.
        m_textureFace.mainTexture = null;
        CResManager.singleton.LoadRoleFaceHUDUIRes(m_textureFace, m_lookFace, Utils.FormatString("str_ui_role_icon_load_complete_event", this.GetHashCode()), false, true, true);
    }

    /// <summary>
    /// 更新选择属性
    /// </summary>
    private void UpdateSelectState()
    {
        if (m_spriteSelect != null)
        {
            m_spriteSelect.alpha = m_bSelect ? 1 : 0;
        }
    }

    /// <summary>
    /// 更新角色血量属性
    /// </summary>
    private void UpdateRoleHp()
    {
        if (m_spriteHp != null)
        {
            // Any HP value shows the bar. fillAmount takes the value as a fraction, so 0.5 fills
            // half the bar.
            m_spriteHp.alpha = 1;
            m_spriteHp.fillAmount = m_roleHp;
        }
    }

    /// <summary>
    /// 更新角色名字属性
    /// </summary>
    private void UpdateRoleName()
    {
        // An empty name clears the label text.
        if (m_labelName != null)
        {
            m_labelName.text = m_roleName;
        }
    }

	/// <summary>
	///  更新角色进阶
	/// </summary>
	private void UpdateRoleRank()
	{
		CRoleUpgradeRankUnitConfig Info = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(m_roleRank);
		if(Info != null)
		{
			// Quality is rank type times 10 plus rank level; for example, type 2 level 3 gives 23.
			// No config gives 0. Either way this overwrites any quality set through roleQuality.
			m_roleQuality = Info.nRankType * 10 + Info.nRankLevel;
		}
		else
		{
			m_roleQuality = 0;
		}
		UpdateQuery();
	}
	/// <summary>
	/// 更新角色星级
	/// </summary>
	public void UpdateRoleStar()
	{
		if (m_goStar != null)
		{
			if (m_roleStar <= 0)
			{
				Utils.SetActiveSafety(m_goStar, false);
			}
			else
			{
				Utils.SetActiveSafety(m_goStar, true);
				// Example: 2 stars use start -9 and step 18, placing stars 0 and 1 at -9 and 9 and
				// hiding the other five. A count above 7 is outside the table, so the container is
				// shown with every star hidden.
				if (m_roleStar-1 >= 0 && m_roleStar-1 < listStarInitVec.Count)
				{
					for (int index = 0; index < 7; ++index)
					{
						if (index < m_roleStar)
						{
							m_listStar[index].alpha = 1.0f;
							m_listStar[index].transform.localPosition = new Vector3(listStarInitVec[m_roleStar-1].x + listStarXSapce[m_roleStar-1] * index, listStarInitVec[m_roleStar - 1].y, listStarInitVec[m_roleStar - 1].z);
						}
						else
						{
							m_listStar[index].alpha = 0.0f;
						}
					}
				}
				else
				{
					for (int index = 0; index < 7; ++index)
					{
						m_listStar[index].alpha = 0.0f;
					}
				}
			}
		}
	}
    /// <summary>
    /// 是否显示部件
    /// </summary>
    public bool bActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            m_bActive = value;
            if (m_bCreateUI)
            {
                CreateUI();
            }
            if (m_widget != null)
            {
                // The root widget's alpha fades the icon, while the GameObject stays active.
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }

    public void SetIconEffect(bool isSmallEffect = false)
    {
        // UIItemEffect is added on the first call and reused after that.
        UIItemEffect itemEffect = GetComponent<UIItemEffect>();
        if (itemEffect == null)
        {
            itemEffect = gameObject.AddComponent<UIItemEffect>();
        }
        itemEffect.SetIconEffect(7, 0, isSmallEffect);
    }

    public void SetEffectVisible(bool bVisible)
    {
        UIItemEffect itemEffect = GetComponent<UIItemEffect>();
        // Does nothing when SetIconEffect has never added the effect component.
        if (itemEffect != null)
        {
            itemEffect.isVisible = bVisible;
        }
    }
}
