/*
 * Fills the attribute rows of a panel that shows another player's role. Awake caches every label
 * under "Scroll View" once. UpdateAttrib(COtherPlayerRoleUnitData) saves the role's level, rank
 * and type ID, and UpdateAttrib(stRoleFullAttrib) then writes a full stat block into the labels.
 * The stat overload does nothing until a role has been saved, so callers must invoke the two
 * overloads in that order. The role type config, looked up by type ID, drives the description
 * text, the aptitude sprite and the three-part normal attack figure, while ShowAttribInfo and
 * ClearDisplay fill the same labels from a CRoleUnitData or with zero placeholders.
 */
using Network;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OtherPlayerSubDetailInfoPanel : MonoBehaviour
{
	/// <summary>
	/// Group objects for the base, attack and defence rows; Awake looks up each stat label relative
	/// to one of them, so the child paths here must match the prefab hierarchy.
	/// </summary>
	private GameObject goBase;
	
	private GameObject goAttack;

	private GameObject goDefens;

	private UILabel m_labelLife;
	
	private UILabel m_labelAttack;
		
	private UILabel m_labelPhysicalAttack;
		
	private UILabel  m_labelMagicAttack;
		
	private UILabel  m_labelPhysicalDefense;
		
	private UILabel  m_labelMagicDefense;	
		
	private UILabel  m_labelMoveSpeed; 
	
	private UILabel m_labelAptitude;

	private UILabel m_labelRoleDesc;
	
	private UISprite m_sprAptitude;

	//Attack down
	private UILabel m_labelPhysicalThrough;
	
	private UILabel m_labelMagicThrough;
	
	private UILabel m_labelPhysicalVampire;
	
	private UILabel m_labelMagicVampire;
	
	private UILabel m_labelCrit;
	
	private UILabel m_labelCritDamage;
	
	private UILabel m_labelAttackSpeed;
	
	private UILabel m_labelSkillCoolTime;
	
	private UILabel m_labelHit;

	//Defen down
	private UILabel m_labelPhysicalProtective;
	
	private UILabel m_labelMagicProtective;
	
	private UILabel m_labelPhysicalRebound;
	
	private UILabel m_labelMagicRebound;
	
	private UILabel m_labelCounterDamageCrit;
	
	private UILabel m_labelCounterCrit;
	
	private UILabel m_labelLifeRecover;
	
	private UILabel m_labelDodge;


	/// <summary>
	/// Role identity saved by the role-data overload of UpdateAttrib; it stays null until that
	/// runs, and while it is null the stat overload leaves every label untouched. Only level, rank
	/// and type ID are set on it.
	/// </summary>
	private CRoleUnitData m_saveRoleData;

	//玩家查看界面的新增详情按钮
	ExButton btnDetails;


	/// <summary>
	/// Resolves every label once. The three group objects are found first because the stat labels
	/// are looked up under them, while the aptitude sprite, aptitude label and description sit
	/// under "Scroll View/RoleAptitude".
	/// </summary>
	private void Awake()
	{
		goBase = transform.FindChild("Scroll View/RoleBaseInfo").gameObject;


		goAttack = transform.FindChild("Scroll View/RoleAttackInfo").gameObject;

		goDefens = transform.FindChild("Scroll View/RoleDefenInfo").gameObject;


		m_labelAptitude =  transform.FindChild("Scroll View/RoleAptitude/txtAptitude").GetComponent<UILabel>();

		m_labelRoleDesc =  transform.FindChild("Scroll View/RoleAptitude/txtBaseDesc").GetComponent<UILabel>();

		m_sprAptitude =  transform.FindChild("Scroll View/RoleAptitude/sprAptitude").GetComponent<UISprite>();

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
		
		m_labelAttackSpeed = goAttack.transform.FindChild("txtAttribAttckSpeed/txtValue").GetComponent<UILabel>();
		
		m_labelSkillCoolTime = goAttack.transform.FindChild("txtAttribSkillCoolTime/txtValue").GetComponent<UILabel>();
		
		m_labelHit = goAttack.transform.FindChild("txtAttribHit/txtValue").GetComponent<UILabel>();
		
		
		m_labelPhysicalProtective = goDefens.transform.FindChild("txtAttribPhysicalProtective/txtValue").GetComponent<UILabel>();
		
		m_labelMagicProtective = goDefens.transform.FindChild("txtAttribMagicProtective/txtValue").GetComponent<UILabel>();
		
		m_labelPhysicalRebound = goDefens.transform.FindChild("txtAttribPhysicalDamageRebound/txtValue").GetComponent<UILabel>();
		
		m_labelMagicRebound = goDefens.transform.FindChild("txtAttribMagicDamageRebound/txtValue").GetComponent<UILabel>();
		
		// Despite the field name, this label is bound to the normal-attack-addition row, and
		// UpdateAttrib writes nNormalAttackAddition into it.
		m_labelCounterDamageCrit =  goDefens.transform.FindChild("txtAttribNormalAttackAddition/txtValue").GetComponent<UILabel>();
		
		m_labelCounterCrit = goDefens.transform.FindChild("txtAttribCritCounter/txtValue").GetComponent<UILabel>();
		
		m_labelLifeRecover = goDefens.transform.FindChild("txtAttribLifeRecover/txtValue").GetComponent<UILabel>();
		
		m_labelDodge = goDefens.transform.FindChild("txtAttribDodge/txtValue").GetComponent<UILabel>();
		

	}

	/// <summary>
	/// Builds a new CRoleUnitData from the level, rank and general type ID. A null argument keeps
	/// whatever role was saved before, so the next stat update still uses that earlier role's type
	/// config.
	/// </summary>
	public void UpdateAttrib(COtherPlayerRoleUnitData roleData)
	{
        if (roleData != null)
        {
            m_saveRoleData = new CRoleUnitData();
            m_saveRoleData.nLevel = roleData.nLev;
            m_saveRoleData.nRank = roleData.nRank;
            m_saveRoleData.nTypeID = roleData.nGeneralsTypeID;
        }
	}

	public void ResetPosition()
	{
		// The scroll view is looked up on every call instead of being cached in Awake.
		UIScrollView _scrollView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		if (_scrollView != null)
		{
            _scrollView.ResetPosition();
            _scrollView.MoveRelative(new Vector3(0f, 50f, 0f)); // 微调初始位置 下接界面紧挨 没有这个 界面中的数据很可能会重叠起来
        }
	}

	/// <summary>
	/// Writes a full stat block into the labels. Returns at once for a null block and does nothing
	/// when no role has been saved, so the COtherPlayerRoleUnitData overload must run first for
	/// anything to change.
	/// </summary>
	public void UpdateAttrib(stRoleFullAttrib st)
	{
        if (null == st)
            return ;

        if (null != m_saveRoleData)
		{
			CRoleTypeUnitConfig unitCfg = CConfig.RoleType.GetRoleTypeByID(m_saveRoleData.nTypeID);
			if (unitCfg != null)
			{
				// Weights physical and magic attack by the role type's two factors and divides by
				// 1000, truncating. For example, physical 2000 with factor 600 and magic 1000 with
				// factor 400 gives (1,200,000 + 400,000) / 1000 = 1600, which then seeds all three
				// normal attack values below.
				int nFirstNormalAttackNumber = (st.nPhysicalAttack * unitCfg.nPowerTranferFactor + st.nMagicAttack * unitCfg.nIntelligenceTranferFactor) / 1000;
				
				// The aptitude label is emptied in both branches; aptitude is shown through the
				// sprite and is passed with the description text to CStringUtils instead.
				m_labelAptitude.text = string.Empty;

				string desc = CConfig.RoleOriginal.GetRoleDescInfo(unitCfg.nPartnerType);

				m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(desc, unitCfg.nAptitude);
				
				// The three normal attack values are joined as "first/second/third", each computed
				// from the same base number.
				string sAttack = m_saveRoleData.GetFirstNormalAttack(nFirstNormalAttackNumber)+"/"+ m_saveRoleData.GetSecendNormalAttack(nFirstNormalAttackNumber)+"/"+ m_saveRoleData.GetThirdNormalAttack(nFirstNormalAttackNumber);
				m_labelAttack.text = string.Empty + sAttack;

				if (m_sprAptitude != null)
				{
					Utils.SetActiveSafety(m_sprAptitude, true);
					m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(unitCfg.nID);
				}
			}
			else
			{
				// Without a config for the saved type ID, the base number falls back to 0 and the
				// description and aptitude sprite are cleared.
				m_labelAptitude.text = string.Empty;
				
				m_labelRoleDesc.text = string.Empty;

				string sAttack = m_saveRoleData.GetFirstNormalAttack(0)+"/"+m_saveRoleData.GetSecendNormalAttack(0)+"/"+m_saveRoleData.GetThirdNormalAttack(0);
				m_labelAttack.text = string.Empty+sAttack;

				Utils.SetActiveSafety(m_sprAptitude, false);
			}

			// Base stats are shown as raw integers. The rows below all go through
			// CAttribUnitConfig.GetAdditionDesc with the same extra arguments for every attribute.
			m_labelLife.text = st.nLife.ToString();
			m_labelPhysicalAttack.text = st.nPhysicalAttack.ToString();
			m_labelMagicAttack.text = st.nMagicAttack.ToString();
			m_labelPhysicalDefense.text = st.nPhysicalDefense.ToString();
			m_labelMagicDefense.text = st.nMagicDefense.ToString();
			m_labelMoveSpeed.text = st.nMoveSpeed.ToString();
			
			m_labelPhysicalThrough.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalThrough, 2, true);
			m_labelMagicThrough.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicThrough, 2, true);
			m_labelPhysicalVampire.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalVampire, 2, true);
			m_labelMagicVampire.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicVampire, 2, true);
			m_labelCrit.text = CAttribUnitConfig.GetAdditionDesc(st.nCrit, 2, true);
			m_labelCritDamage.text = CAttribUnitConfig.GetAdditionDesc(st.nCritDamage, 2, true);
			m_labelAttackSpeed.text = CAttribUnitConfig.GetAdditionDesc(st.nAttackSpeed, 2, true);
			m_labelSkillCoolTime.text = CAttribUnitConfig.GetAdditionDesc(st.nSkillCoolTime, 2, true);
			m_labelHit.text = CAttribUnitConfig.GetAdditionDesc(st.nHit, 2, true);
			m_labelPhysicalProtective.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalProtective, 2, true);
			m_labelMagicProtective.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicProtective, 2, true);
			m_labelPhysicalRebound.text = CAttribUnitConfig.GetAdditionDesc(st.nPhysicalDamageRebound, 2, true);
			m_labelMagicRebound.text = CAttribUnitConfig.GetAdditionDesc(st.nMagicDamageRebound, 2, true);
			m_labelCounterDamageCrit.text = CAttribUnitConfig.GetAdditionDesc(st.nNormalAttackAddition, 2, true);
			m_labelCounterCrit.text = CAttribUnitConfig.GetAdditionDesc(st.nCounterCrit, 2, true);
			m_labelLifeRecover.text = CAttribUnitConfig.GetAdditionDesc(st.nLifeCover, 2, true);
			m_labelDodge.text = CAttribUnitConfig.GetAdditionDesc(st.nDoge, 2, true);
		}

	}

	/// <summary>
	/// Fills the labels from a CRoleUnitData's own getters. It resets the scroll position first,
	/// passes 0 to every getter that takes an argument, and appends a literal "%" instead of using
	/// GetAdditionDesc. A null role gets only the scroll reset.
	/// </summary>
	private void ShowAttribInfo(CRoleUnitData rData)
	{
		ResetPosition();
		if (rData != null)
		{
			m_labelLife.text = rData.GetLife(0).ToString();
			string sAttack = rData.GetFirstNormalAttack(0)+"/"+rData.GetSecendNormalAttack(0)+"/"+rData.GetThirdNormalAttack(0);
			m_labelAttack.text = string.Empty+sAttack;
			m_labelPhysicalAttack.text = rData.GetPhysicalAttack(0).ToString();
			m_labelMagicAttack.text = rData.GetMagicAttack(0).ToString();
			m_labelPhysicalDefense.text = rData.GetPhysicalDefense(0).ToString();
			m_labelMagicDefense.text = rData.GetMagicDefense(0).ToString();
			m_labelMoveSpeed.text = rData.GetMoveSpeed().ToString();

			CRoleTypeUnitConfig unitCfg = CConfig.RoleType.GetRoleTypeByID(rData.nTypeID);
			// When the config is found, the aptitude label keeps its current text; only the else
			// branch empties it.
			if (unitCfg != null)
			{
				string desc = CConfig.RoleOriginal.GetRoleDescInfo(unitCfg.nPartnerType);
				
				m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(desc, unitCfg.nAptitude);

				if (m_sprAptitude != null)
				{
					Utils.SetActiveSafety(m_sprAptitude, true);
					m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(unitCfg.nID);
				}
			}
			else
			{
				m_labelAptitude.text = string.Empty;

				m_labelRoleDesc.text = string.Empty;
				
				Utils.SetActiveSafety(m_sprAptitude, false);
			}

			m_labelPhysicalThrough.text = rData.GetPhysicalThrough().ToString()+"%";
			m_labelMagicThrough.text = rData.GetMagicThrough().ToString()+"%";
			m_labelPhysicalVampire.text = rData.GetPhysicalVampire().ToString()+"%";
			m_labelMagicVampire.text = rData.GetMagicVampire().ToString()+"%";
			m_labelCrit.text = rData.GetCrit().ToString()+"%";
			m_labelCritDamage.text = rData.GetCritDamage().ToString()+"%";
			m_labelAttackSpeed.text = rData.GetAttackSpeed().ToString()+"%";
			m_labelSkillCoolTime.text = rData.GetSkillCoolTime().ToString()+"%";
			m_labelHit.text = rData.GetHit().ToString()+"%";
			m_labelPhysicalProtective.text = rData.GetPhysicalProtective().ToString()+"%";
			m_labelMagicProtective.text = rData.GetMagicProtective().ToString()+"%";
			m_labelPhysicalRebound.text = rData.GetPhysicalRebound().ToString()+"%";
			m_labelMagicRebound.text = rData.GetMagicRebound().ToString()+"%";
			m_labelCounterDamageCrit.text = rData.GetCounterDamageCrit().ToString()+"%";
			m_labelCounterCrit.text = rData.GetCounterCrit().ToString()+"%";
			m_labelLifeRecover.text = rData.GetLifeRecover().ToString()+"%";
			m_labelDodge.text = rData.GetDodge().ToString()+"%";
		}
	}

	/// <summary>
	/// Resets every value label to "0", or "0%" for the attack and defence rows, and hides the
	/// aptitude sprite. The role description label is not touched, and the aptitude label is set to
	/// "0" rather than emptied.
	/// </summary>
	private void ClearDisplay()
	{
		string sDefult = "0";
		string sDefult1 = "0%";
		m_labelLife.text = sDefult;
		m_labelAttack.text = sDefult;
		m_labelPhysicalAttack.text = sDefult;
		m_labelMagicAttack.text = sDefult;
		m_labelPhysicalDefense.text = sDefult;
		m_labelMagicDefense.text = sDefult;
		m_labelMoveSpeed.text = sDefult;
		m_labelAptitude.text = sDefult;

		Utils.SetActiveSafety(m_sprAptitude, false);

		m_labelPhysicalThrough.text = sDefult1;
		m_labelMagicThrough.text = sDefult1;
		m_labelPhysicalVampire.text = sDefult1;
		m_labelMagicVampire.text = sDefult1;
		m_labelCrit.text = sDefult1;
		m_labelCritDamage.text = sDefult1;
		m_labelAttackSpeed.text = sDefult1;
		m_labelSkillCoolTime.text = sDefult1;
		m_labelHit.text = sDefult1;
		m_labelPhysicalProtective.text = sDefult1;
		m_labelMagicProtective.text = sDefult1;
		m_labelPhysicalRebound.text = sDefult1;
		m_labelMagicRebound.text = sDefult1;
		m_labelCounterDamageCrit.text = sDefult1;
		m_labelCounterCrit.text = sDefult1;
		m_labelLifeRecover.text = sDefult1;
		m_labelDodge.text = sDefult1;
	}

}
