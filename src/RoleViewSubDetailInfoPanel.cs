/*
 * Fills a scroll panel of role attributes, grouped into base, attack and defense sections, from
 * one of two sources. UpdateAttrib takes a full attribute struct for an owned role and looks up
 * its role data and type config for the attack line and description. UpdateDisplayByConfig instead
 * builds the starting attributes of a role type. Both write the same labels, which Awake resolves
 * once from fixed child paths, so Awake must run before either fill. ResetPosition scrolls the
 * view back, ClearDisplay writes zero values, and the detail button only dispatches an event for
 * other code to act on.
 */
using UnityEngine;

public class RoleViewSubDetailInfoPanel : MonoBehaviour
{
	// variables variables
	
	GameObject goBase;
	//针对攻击
	GameObject goAttack;
	//针对防御
	GameObject goDefens;
	
	// references references
	UILabel m_labelLife;
	// ui Attack
	UILabel m_labelAttack;
	// ui PhysicalAttack 物理攻击
	UILabel m_labelPhysicalAttack;
	// ui MagicAttack 法术攻击
	UILabel m_labelMagicAttack;
	// ui PhysicalDefense 物理防御
	UILabel m_labelPhysicalDefense;
	// ui MagicDefense 法术防御
	UILabel m_labelMagicDefense;
	// ui MoveSpeed 移动速度
	UILabel m_labelMoveSpeed;
	// ui Aptitude 资质
	UILabel m_labelAptitude;
	
	/// <summary>
	/// Role description built from the partner type text and the aptitude; written by both fill
	/// paths and left unchanged by ClearDisplay.
	/// </summary>
	UILabel m_labelRoleDesc;
	
	/// <summary>
	/// Aptitude image; both fill paths show it with a name derived from the role type id and set
	/// the aptitude text label to empty instead.
	/// </summary>
	UISprite m_sprAptitude;
	
	//物理穿透
	UILabel m_labelPhysicalThrough;
	//术攻穿透
	UILabel m_labelMagicThrough;
	//物理吸血
	UILabel m_labelPhysicalVampire;
	//术攻吸血
	UILabel m_labelMagicVampire;
	//暴击率
	UILabel m_labelCrit;
	//暴击伤害
	UILabel m_labelCritDamage;
	//攻击加速
	UILabel m_labelAttackSpeed;
	//技能冷却
	UILabel m_labelSkillCoolTime;
	//命中率
	UILabel m_labelHit;
	//物免
	UILabel m_labelPhysicalProtective;
	//术免
	UILabel m_labelMagicProtective;
	//物理反伤
	UILabel m_labelPhysicalRebound;
	//术强反伤
	UILabel m_labelMagicRebound;
	//附加反伤
	UILabel m_labelCounterDamageCrit;
	//反击暴击
	UILabel m_labelCounterCrit;
	//生命恢复
	UILabel m_labelLifeRecover;
	//闪避
	UILabel m_labelDodge;

	/// <summary>
	/// The only button wired in this panel; see OnBtnDetailClick.
	/// </summary>
	ExButton m_btnShowDetail;
	
	
	// functions
	void Awake()
	{
		// 获取界面节点引用
		GameObject go = this.gameObject;
        // The three section roots are found first because each attribute label is looked up
        // relative to one of them; a missing node makes FindChild return null and the following
        // access throw.
        goBase = go.transform.FindChild("Scroll View/RoleBaseInfo").gameObject;
        goAttack = go.transform.FindChild("Scroll View/RoleAttackInfo").gameObject;
        goDefens = go.transform.FindChild("Scroll View/RoleDefenInfo").gameObject;
        // The aptitude label, description and sprite sit in a fourth section under the scroll view
        // and are looked up from the panel root.
        m_labelAptitude = go.transform.FindChild("Scroll View/RoleAptitude/txtAptitude").GetComponent<UILabel>();
        m_labelRoleDesc = go.transform.FindChild("Scroll View/RoleAptitude/txtBaseDesc").GetComponent<UILabel>();
        m_sprAptitude = go.transform.FindChild("Scroll View/RoleAptitude/sprAptitude").GetComponent<UISprite>();

        m_labelLife = goBase.transform.FindChild("txtAttribLife/txtValue").GetComponent<UILabel>();
        m_labelAttack = goBase.transform.FindChild("txtAttribAttack/txtValue").GetComponent<UILabel>();
        m_labelPhysicalAttack = goBase.transform.FindChild("txtAttribPhysicalAttack/txtValue").GetComponent<UILabel>();
        m_labelMagicAttack = goBase.transform.FindChild("txtAttribMagicAttack/txtValue").GetComponent<UILabel>();
        m_labelPhysicalDefense = goBase.transform.FindChild("txtAttribPhysicalDefense/txtValue").GetComponent<UILabel>();
        m_labelMagicDefense = goBase.transform.FindChild("txtAttribMagicDefense/txtValue").GetComponent<UILabel>();
        m_labelMoveSpeed = goBase.transform.FindChild("txtAttribMoveSpeed/txtValue").GetComponent<UILabel>();

        m_labelPhysicalThrough = goAttack.transform.FindChild("txtAttribPhysicalThrough/txtValue").GetComponent<UILabel>();
        m_labelMagicThrough = goAttack.transform.FindChild("txtAttribMagicThrough/txtValue").GetComponent<UILabel>();
        m_labelPhysicalVampire = goAttack.transform.FindChild("txtAttribPhysicalVampire/txtValue").GetComponent<UILabel>();
        m_labelMagicVampire = goAttack.transform.FindChild("txtAttribMagicVampire/txtValue").GetComponent<UILabel>();
        m_labelCrit = goAttack.transform.FindChild("txtAttribCrit/txtValue").GetComponent<UILabel>();
        m_labelCritDamage = goAttack.transform.FindChild("txtAttribCritDamage/txtValue").GetComponent<UILabel>();
        // Child names must match the prefab exactly as spelled here.
        m_labelAttackSpeed = goAttack.transform.FindChild("txtAttribAttckSpeed/txtValue").GetComponent<UILabel>();
        m_labelSkillCoolTime = goAttack.transform.FindChild("txtAttribSkillCoolTime/txtValue").GetComponent<UILabel>();
        m_labelHit = goAttack.transform.FindChild("txtAttribHit/txtValue").GetComponent<UILabel>();

        m_labelPhysicalProtective = goDefens.transform.FindChild("txtAttribPhysicalProtective/txtValue").GetComponent<UILabel>();
        m_labelMagicProtective = goDefens.transform.FindChild("txtAttribMagicProtective/txtValue").GetComponent<UILabel>();
        m_labelPhysicalRebound = goDefens.transform.FindChild("txtAttribPhysicalDamageRebound/txtValue").GetComponent<UILabel>();
        m_labelMagicRebound = goDefens.transform.FindChild("txtAttribMagicDamageRebound/txtValue").GetComponent<UILabel>();
        // Node and field names differ: this label shows the normal attack addition value in both
        // fill paths.
        m_labelCounterDamageCrit = goDefens.transform.FindChild("txtAttribNormalAttackAddition/txtValue").GetComponent<UILabel>();
        m_labelCounterCrit = goDefens.transform.FindChild("txtAttribCritCounter/txtValue").GetComponent<UILabel>();
        m_labelLifeRecover = goDefens.transform.FindChild("txtAttribLifeRecover/txtValue").GetComponent<UILabel>();
        m_labelDodge = goDefens.transform.FindChild("txtAttribDodge/txtValue").GetComponent<UILabel>();

        m_btnShowDetail = go.transform.FindChild("OpenButton/btnOpen").GetComponent<ExButton>();
		
        m_btnShowDetail.onClick.Add(new EventDelegate(OnBtnDetailClick));
	}

    void OnBtnDetailClick()
    {
        // Only broadcasts the event by name on the GameWorld dispatcher; the panel changes nothing
        // itself.
        EventDispatcher.GameWorld.DispatchEvent("strRoleViewChangeDetailPanelVisible");
    }
	
	public void UpdateDisplayByConfig( int nRoleTypeID ){
		
		// Forwards to the config-based fill; labels stay as they were when the role type id has no
		// config.
		ShowAttribInfoByRoleType(nRoleTypeID);
	}
	
	public void ResetPosition()
	{
		// The scroll view is looked up on each call; a missing node or component makes the call do
		// nothing.
		Transform transScrollView = gameObject.transform.FindChild("Scroll View");
        if (transScrollView != null)
        {
			UIScrollView scrollview = transScrollView.GetComponent<UIScrollView>();
			if( scrollview != null )
			{
				// After snapping back to the start, the content is shifted 20 units along y.
				scrollview.ResetPosition();
				scrollview.MoveRelative(new Vector3(0,20,0));
			}
        }
	}
	
	public void UpdateAttrib( Network.stRoleFullAttrib st )
	{
		// A null struct, or a role id with no role data below, leaves every label as it was.
		if (st == null)
			return;

		// Everything below depends on this role data: base values are shown as plain numbers,
		// attack and defense values through CAttribUnitConfig.GetAdditionDesc.
		CRoleUnitData roleData = CData.role.GetRoleByID(st.nGeneralsID);
		if (roleData != null)
		{
			CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(roleData.nTypeID);
			if (config != null)
			{
				// Mixed attack for the attack line: both factors are in thousandths and integer
				// division truncates, so physical 200 with factor 500 and magic 100 with factor
				// 300 gives (100000 + 30000) / 1000 = 130.
				int magic = (st.nPhysicalAttack * config.nPowerTranferFactor + st.nMagicAttack * config.nIntelligenceTranferFactor) / 1000;
				
				m_labelAptitude.text = string.Empty;
				string defs = CConfig.RoleOriginal.GetRoleDescInfo(config.nPartnerType);
				m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(defs, config.nAptitude);
				// The three normal attack values, computed by the role data from that mixed
				// attack, are shown as a/b/c.
				m_labelAttack.text = string.Empty 
					+ roleData.GetFirstNormalAttack(magic) + "/" 
						+ roleData.GetSecendNormalAttack(magic) + "/" 
						+ roleData.GetThirdNormalAttack(magic);
				if (m_sprAptitude != null)
				{
					Utils.SetActiveSafety(m_sprAptitude, true);
					m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(config.nID);
				}
			}
			else
			{
				// Without a type config the attack line is computed with 0 as the mixed attack,
				// the description is cleared and the aptitude sprite is hidden.
				m_labelAptitude.text = string.Empty;
				m_labelRoleDesc.text = string.Empty;
				//攻击
				m_labelAttack.text = string.Empty 
					+ roleData.GetFirstNormalAttack(0) + "/" 
						+ roleData.GetSecendNormalAttack(0) + "/" 
						+ roleData.GetThirdNormalAttack(0);	
				
				Utils.SetActiveSafety (m_sprAptitude, false);
			}

			//生命
			m_labelLife.text = st.nLife.ToString();
			//物理攻击
			m_labelPhysicalAttack.text = st.nPhysicalAttack.ToString();
			//法术攻击
			m_labelMagicAttack.text = st.nMagicAttack.ToString();
			//物理防御
			m_labelPhysicalDefense.text = st.nPhysicalDefense.ToString();
			//法术防御
			m_labelMagicDefense.text = st.nMagicDefense.ToString();
			//移动速度
			m_labelMoveSpeed.text = st.nMoveSpeed.ToString();
			
			//针对攻击
			//物理穿透
			m_labelPhysicalThrough.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalThrough, 2, true);
			//术攻穿透
			m_labelMagicThrough.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicThrough, 2, true);
			//物理吸血
			m_labelPhysicalVampire.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalVampire, 2, true);
			//术攻吸血
			m_labelMagicVampire.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicVampire, 2, true);
			//暴击率
			m_labelCrit.text = CAttribUnitConfig.GetAdditionDesc( st.nCrit, 2, true );
			//暴击伤害
			m_labelCritDamage.text = CAttribUnitConfig.GetAdditionDesc(st.nCritDamage, 2, true);
			//攻击加速
			m_labelAttackSpeed.text = CAttribUnitConfig.GetAdditionDesc(st.nAttackSpeed, 2, true);
			//技能冷却
			m_labelSkillCoolTime.text = CAttribUnitConfig.GetAdditionDesc(st.nSkillCoolTime, 2, true);
			//命中率
			m_labelHit.text = CAttribUnitConfig.GetAdditionDesc(st.nHit, 2, true);
			
			//针对防御
			//物免
			m_labelPhysicalProtective.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalProtective, 2, true);
			//术免
			m_labelMagicProtective.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicProtective, 2, true);
			//物理反伤
			m_labelPhysicalRebound.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalDamageRebound, 2, true);
			//术强反伤
			m_labelMagicRebound.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicDamageRebound, 2, true);
			//附加反伤
			m_labelCounterDamageCrit.text = CAttribUnitConfig.GetAdditionDesc( st.nNormalAttackAddition, 2, true);
			//反击暴击
			m_labelCounterCrit.text = CAttribUnitConfig.GetAdditionDesc(st.nCounterCrit, 2, true);
			//生命恢复
			m_labelLifeRecover.text = CAttribUnitConfig.GetAdditionDesc(st.nLifeCover, 2, true);
			//闪避
			m_labelDodge.text = CAttribUnitConfig.GetAdditionDesc(st.nDoge, 2, true);
		}
	}
	
	// 按照武将类型的ID来显示属性信息，其中武将的技能等信息未知
	// 所以，只显示武将初始状态的属性信息，没有考虑到一系列因素对武将的影响
	void ShowAttribInfoByRoleType( int nRoleTypeID ){
		
		// Nothing is written when the id has no config.
		CRoleTypeUnitConfig roleTypeInf = CConfig.RoleType.GetRoleTypeByID( nRoleTypeID );
		if ( roleTypeInf!= null )
		{
			// Unlike UpdateAttrib, the attack line here comes straight from this data's three
			// attack damage fields, and percent values are formatted by
			// CAttribUnitData.GetAdditionDesc instead of CAttribUnitConfig.
			CAttribUnitData attribData = new CAttribUnitData().InitByRoleTypeID( nRoleTypeID );
			
			// 生命
			m_labelLife.text = attribData.nLife.ToString();
			// 攻击
			m_labelAttack.text = Utils.FormatString(attribData.nFirstAttackDamage,"/",attribData.nSecendAttackDamage,"/",attribData.nThirdAttackDamage);
			// 物理攻击
			m_labelPhysicalAttack.text = attribData.nPhysicalAttack.ToString();
			// 法术攻击
			m_labelMagicAttack.text = attribData.nMagicAttack.ToString();
			// 物理防御
			m_labelPhysicalDefense.text = attribData.nPhysicalDefense.ToString();
			// 法术防御
			m_labelMagicDefense.text = attribData.nMagicDefense.ToString();
			// 移动速度
			m_labelMoveSpeed.text = attribData.nMoveSpeed.ToString();
			// 资质
			m_labelAptitude.text = string.Empty;
			// Description and aptitude sprite are set the same way as in UpdateAttrib, from this
			// type config.
			string defs = CConfig.RoleOriginal.GetRoleDescInfo(roleTypeInf.nPartnerType);
			m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(defs, roleTypeInf.nAptitude);
			if (m_sprAptitude != null)
			{
				Utils.SetActiveSafety(m_sprAptitude, true);
				m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(roleTypeInf.nID);
			}
			
			//针对攻击
			//物理穿透
			m_labelPhysicalThrough.text = CAttribUnitData.GetAdditionDesc(attribData.nPhysicalThrough, true, true);
			//术攻穿透
			m_labelMagicThrough.text = CAttribUnitData.GetAdditionDesc(attribData.nMagicThrough, true, true);
			//物理吸血
			m_labelPhysicalVampire.text = CAttribUnitData.GetAdditionDesc(attribData.nPhysicalVampire, true, true);
			//术攻吸血
			m_labelMagicVampire.text = CAttribUnitData.GetAdditionDesc(attribData.nMagicVampire, true, true);
			//暴击率
			m_labelCrit.text = CAttribUnitData.GetAdditionDesc(attribData.nCrit, true, true);
			//暴击伤害
			m_labelCritDamage.text = CAttribUnitData.GetAdditionDesc(attribData.nCritDamage, true, true);
			//攻击加速
			int attackSpeed = attribData.nAttackSpeed - 1000;
			// The shown attack speed is the amount above 1000, floored at zero: 1150 shows as 150
			// and 900 as 0. UpdateAttrib shows nAttackSpeed without this offset.
			attackSpeed = attackSpeed < 0 ? 0 : attackSpeed;
			m_labelAttackSpeed.text = CAttribUnitData.GetAdditionDesc(attackSpeed, true, true);
			//技能冷却
			m_labelSkillCoolTime.text = CAttribUnitData.GetAdditionDesc(attribData.nSkillCoolTime, true, true);
			//命中率
			m_labelHit.text = CAttribUnitData.GetAdditionDesc(attribData.nHit, true, true);
			
			//针对防御
			//物免
			m_labelPhysicalProtective.text = CAttribUnitData.GetAdditionDesc(attribData.nPhysicalProtective, true, true);
			//术免
			m_labelMagicProtective.text = CAttribUnitData.GetAdditionDesc(attribData.nMagicProtective, true, true);
			//物理反伤
			m_labelPhysicalRebound.text = CAttribUnitData.GetAdditionDesc(attribData.nPhysicalDamageRebound, true, true);
			//术强反伤
			m_labelMagicRebound.text = CAttribUnitData.GetAdditionDesc(attribData.nMagicDamageRebound, true, true);
		
			//附加反伤
			m_labelCounterDamageCrit.text = CAttribUnitData.GetAdditionDesc(attribData.nNormalAttackAddition, true, true);
			//反击暴击
			m_labelCounterCrit.text = CAttribUnitData.GetAdditionDesc(attribData.nCritCounter, true, true);
			//生命恢复
			m_labelLifeRecover.text = CAttribUnitData.GetAdditionDesc(attribData.nLifeRecover, true, true);
			//闪避
			m_labelDodge.text = CAttribUnitData.GetAdditionDesc(attribData.nDodge, true, true);
		}
	}
	
	
	/// <summary>
	/// Writes "0" to the base labels and "0%" to the attack and defense labels and hides the
	/// aptitude sprite; the description label keeps its text.
	/// </summary>
	void ClearDisplay(){
		
		string noneValue = "0";
		string noneValueEx = "0%";
		
		// 生命
		m_labelLife.text = noneValue;
		// 攻击
		m_labelAttack.text = noneValue;
		// 物理攻击
		m_labelPhysicalAttack.text = noneValue;
		// 法术攻击
		m_labelMagicAttack.text = noneValue;
		// 物理防御
		m_labelPhysicalDefense.text = noneValue;
		// 法术防御
		m_labelMagicDefense.text = noneValue;
		// 移动速度
		m_labelMoveSpeed.text = noneValue;
		// 资质
		m_labelAptitude.text = noneValue;
		Utils.SetActiveSafety (m_sprAptitude, false);
		
		//针对攻击
		//物理穿透
		m_labelPhysicalThrough.text = noneValueEx;
		//术攻穿透
		m_labelMagicThrough.text = noneValueEx;
		//物理吸血
		m_labelPhysicalVampire.text = noneValueEx;
		//术攻吸血
		m_labelMagicVampire.text = noneValueEx;
		//暴击率
		m_labelCrit.text = noneValueEx;
		//暴击伤害
		m_labelCritDamage.text = noneValueEx;
		//攻击加速
		m_labelAttackSpeed.text = noneValueEx;
		//技能冷却
		m_labelSkillCoolTime.text = noneValueEx;
		//命中率
		m_labelHit.text = noneValueEx;
		
		//针对防御
		//物免
		m_labelPhysicalProtective.text = noneValueEx;
		//术免
		m_labelMagicProtective.text = noneValueEx;
		//物理反伤
		m_labelPhysicalRebound.text = noneValueEx;
		//术强反伤
		m_labelMagicRebound.text = noneValueEx;
		//附加反伤
		m_labelCounterDamageCrit.text = noneValueEx;
		//反击暴击
		m_labelCounterCrit.text = noneValueEx;
		//生命恢复
		m_labelLifeRecover.text = noneValueEx;
		//闪避
		m_labelDodge.text = noneValueEx;
	}
}
