/*
 * Tooltip for the skill stored in CGlobalData.nowSelectRoleSkill. Start builds the content once
 * and destroys the panel if there is no selection. Ordinary skills and talents linked to a skill
 * go through ShowSkillInfo, which fills name, description, damage line, cooldown, icon and status
 * lines. Other talents show an attribute bonus description in the talent line instead.
 * GetSkillDesc both formats the description and sets totalAttack, which ShowSkillInfo reads right
 * afterwards. The panel closes on a mask click or on the "strHiddenSkillTipsPanel" event.
 */
using UnityEngine;

public class RoleSkillTipsPanel : MonoBehaviour
{
	//主框架
	private GameObject sprMask;
	private GameObject subPanel;
	private GameObject goSkillDesc;
	private GameObject goSkillState;
    private GameObject goSkillTelent;
    private RoleSkillIconObject skillIcon;
	private UILabel txtSkillName;
	private UILabel txtSkillAttack;
	private UILabel txtSkillDesc;
	private UILabel txtSkillDelayTime;
	private UILabel txtSkillState;
    /// <summary>
    /// Sum of the three damage parts from the latest GetSkillDesc call; a value of 0 or less blanks
    /// the damage label.
    /// </summary>
    private float totalAttack = 0.0f;

	void Awake() {

		//父对象
        sprMask = transform.FindChild("bgMask").gameObject;
        UIEventListener.Get(sprMask).onClick = onMaskClickEvent;
		subPanel = transform.FindChild("TipsPanel").gameObject;
		goSkillDesc = subPanel.transform.FindChild("bgLine_1").gameObject;
		goSkillState = subPanel.transform.FindChild("bgLine_2").gameObject;
        goSkillTelent = subPanel.transform.FindChild("bgLine_3").gameObject;
        // The talent line stays hidden unless Start takes the talent-attribute path.
        goSkillTelent.SetActive(false);
        skillIcon = subPanel.transform.FindChild("SkillItem").GetComponent<RoleSkillIconObject>();
        skillIcon.AutoChangeBG = true;
		txtSkillName = subPanel.transform.FindChild("txtSkillName").GetComponent<UILabel>();
		txtSkillAttack = subPanel.transform.FindChild("txtSkillAttack").GetComponent<UILabel>();
		txtSkillDesc = subPanel.transform.FindChild("txtSkillDesc").GetComponent<UILabel>();
		txtSkillDelayTime = subPanel.transform.FindChild("txtSkillDelayTime").GetComponent<UILabel>();
		txtSkillState = subPanel.transform.FindChild("txtSkillState").GetComponent<UILabel>();

        // Lets other code close this tooltip by dispatching the event; it is removed again in
        // OnDestroy.
        EventDispatcher.GameWorld.Regist("strHiddenSkillTipsPanel", onHiddenSkillTipsPanelEvent);
	}

    void OnDestroy ()
    {
        EventDispatcher.GameWorld.UnRegist("strHiddenSkillTipsPanel", onHiddenSkillTipsPanelEvent);
    }

    object onHiddenSkillTipsPanelEvent(params object[] objs)
    {
        CUIManager.singleton.DestroyUI(this.gameObject);
        return null;
    }

    void Start ()
    {
        //如果为空则销毁界面
        if (CGlobalData.nowSelectRoleSkill == null)
        {
            // Nothing to show without a selected skill, so the panel removes itself before filling
            // any label.
            CUIManager.singleton.DestroyUI(this.gameObject);
            return;
        }

        //显示
        if (CGlobalData.nowSelectRoleSkill.nType != RoleSkillInfo.SKILL_TYPE.TYPE_TALENT)
        {
            // Non-talent skills are looked up directly by type id; if no config is found, every
            // label keeps its prefab text.
            CWuSkillUnitConfig sConfig = CConfig.Skill.GetWuSkillData(CGlobalData.nowSelectRoleSkill.nSkillTypeID);
            if (sConfig != null)
            {
                ShowSkillInfo(sConfig);
            }
        }
        else if (CGlobalData.nowSelectRoleSkill.nType == RoleSkillInfo.SKILL_TYPE.TYPE_TALENT)
        {
            // A talent id packs type and level as type * 1000 + level, e.g. 12003 gives talent 12
            // at level 3.
            int nTalentTypeID = CGlobalData.nowSelectRoleSkill.nSkillTypeID / 1000;
            int nSkillLevel = CGlobalData.nowSelectRoleSkill.nSkillTypeID % 1000;
            
            CRoleTalentUnitConfig sConfig = CConfig.RoleTalent.GetConfigByID(nTalentTypeID);
            if (sConfig != null)
            {
                txtSkillName.text = sConfig.strName;
                txtSkillAttack.text = CConfig.CString.GetStr("comm_telent");

                //弹出这个角色的被动技能
                if (sConfig.nWuSkill_1 > 0 || sConfig.nWuSkill_2 > 0)
                {
                    // A talent that names a linked skill is shown as that skill with the locked
                    // icon form, and the return skips the attribute view. If the role or skill
                    // cannot be found, it falls through to the attribute view.
                    CRoleUnitData roleUnitData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleSkill.nSkillRoleID);
                    if (roleUnitData != null) 
                    {
                        CWuSkillUnitConfig skillCfg = roleUnitData.GetSkillByTalentID(CGlobalData.nowSelectRoleSkill.nSkillTypeID);
                        if (skillCfg != null)
                        {
                            ShowSkillInfo(skillCfg, true);
                            return;
                        }
                    }

                }

                //解析激活属性
                goSkillDesc.SetActive(false);
                // The attribute view swaps the description and status lines for the talent line.
                goSkillState.SetActive(false);
                goSkillTelent.SetActive(true);
                skillIcon.SetData(CGlobalData.nowSelectRoleSkill,true);

                // Rebuilds the attribute id with the same packing, e.g. attribute type 45 at level
                // 3 gives 45003.
                int nAttribTypeID = sConfig.nAttribTypeID * 1000 + nSkillLevel;
                //获得描述
                string strLabelColor = Utils.FormatString("[747474]", "   ");
                string strLabelNumber = Utils.FormatString("[a2ff00]", "  +");
                CAttribUnitData attribData = new CAttribUnitData().InitBytAttribID(nAttribTypeID);
                txtSkillDesc.text = attribData.GetAdditionDesc(strLabelColor, strLabelNumber);
                
            }
           
            
        }
    }

    private void ShowSkillInfo(CWuSkillUnitConfig skillConfig,bool isLockedIcon = false)
    {
        // With no effect config, nothing is filled and totalAttack stays unchanged.
        CWuSkillEffectUnitConfig sConfig = CConfig.SkillEffect.GetWuSkillEffectData(skillConfig.nWuSkillEffectID);
        if (sConfig != null)
        {
            string strLabelColor = string.Empty;

            CRoleTypeUnitConfig roleType = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowShowSkillRoleTypeID);
            if (roleType == null && CGlobalData.nowSelectRoleTypeID > 0)
            {
                roleType = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowSelectRoleTypeID);
            }
			
			if (roleType == null && CGlobalData.nowSelectRoleID > 0)
            {	
                CRoleUnitData roleUnitData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
                if (roleUnitData != null)
                {
                    roleType = CConfig.RoleType.GetRoleTypeByID(roleUnitData.nTypeID);
                }
            }


            txtSkillName.text = Utils.FormatString(sConfig.strName, strLabelColor);
            // This must run before the totalAttack check below, because GetSkillDesc is what sets
            // totalAttack.
            txtSkillDesc.text = GetSkillDesc(skillConfig,sConfig);

            //伤害值
            if (totalAttack > 0.0f)
            {
                // Recovery skills use the recovery wording. Other skills pick physical, magic or
                // real wording; any other damage type leaves the label text unchanged.
                if (sConfig.nType == (int)CWuSkillEffectUnitConfig.SKILL_TYPE.SKILL_TYPE_RECOVERY3)
                {
                    txtSkillAttack.text = CConfig.CString.FormatStr("skill_attack_recovery", (int)totalAttack);
                }
                else
                {
                    if (sConfig.nDamageType == (int)CWuSkillEffectUnitConfig.DAMAGE_TYPE.DAMAGE_TYPE_PHYSICAL)
                    {
                        txtSkillAttack.text = CConfig.CString.FormatStr("skill_attack_physical", (int)totalAttack);
                    }
                    else if (sConfig.nDamageType == (int)CWuSkillEffectUnitConfig.DAMAGE_TYPE.DAMAGE_TYPE_MAGIC)
                    {
                        txtSkillAttack.text = CConfig.CString.FormatStr("skill_attack_magic", (int)totalAttack);
                    }
                    else if (sConfig.nDamageType == (int)CWuSkillEffectUnitConfig.DAMAGE_TYPE.DAMAGE_TYPE_REAL)
                    {
                        txtSkillAttack.text = CConfig.CString.FormatStr("skill_attack_real", (int)totalAttack);
                    }
                }
              
            }
            else
            {
                txtSkillAttack.text = string.Empty; ;
            }
            
            // The cooldown is divided by 1000 for display, e.g. 5000 shows as 5.
            txtSkillDelayTime.text = CConfig.CString.FormatStr("skill_cd_time", sConfig.nCDTime / 1000) ;

            // The locked form sets the icon from the skill config id; otherwise it uses the
            // selected role skill itself.
            if (isLockedIcon)
            {
                skillIcon.SetData(skillConfig.nID);
            }
            else
            {
                skillIcon.SetData(CGlobalData.nowSelectRoleSkill, false);
            }

            // Buff lines come from the skill config rather than the effect config.
            txtSkillState.text = GetSkillBuff(skillConfig);
        }
    }


	private void onMaskClickEvent(GameObject go) {
        CUIManager.singleton.DestroyUI(this.gameObject);
	}

    string GetSkillDesc(CWuSkillUnitConfig skillCfg, CWuSkillEffectUnitConfig skillEffectCfg)
    {
        // The three parts fill format slots 0, 1 and 2 of the effect description: a flat addition
        // plus attack-scaled physical and magic parts, each multiplied by finalDamageRate.
        int damageDem1 = (int)(skillCfg.nSkillDamageAddition * CConfig.Config.finalDamageRate);
        // Example: with attack 2000, factor 500 and rate 1, the physical part is 2000 * 500 / 1000
        // = 1000.
        int damageDem2 = (int)(CGlobalData.nowShowSkillRolePhysicalAttack * skillCfg.nPhysicalAttackFactor / 1000 * CConfig.Config.finalDamageRate);
        int damageDem3 = (int)(CGlobalData.nowShowSkillRoleMagicAttack *  skillCfg.nMagicAttackFactor / 1000 * CConfig.Config.finalDamageRate);
        // Side effect: ShowSkillInfo decides the damage label from this value. Example: 100 + 1000
        // + 0 gives 1100.
        totalAttack = (damageDem1 + damageDem2 + damageDem3 );

        string strSkillDescription = string.Format(skillEffectCfg.strDes, damageDem1, damageDem2, damageDem3);


        return strSkillDescription;
          
        
    }

    string GetSkillBuff(CWuSkillUnitConfig sInfo)
    {
        string sState = string.Empty;
        // Only status ids above 0 count, and each adds one line ending in a newline. A missing
        // status config still adds an empty line.
        if (sInfo.nStatus1 > 0)
        {
            sState = sState + GetBuffDesc(sInfo.nStatus1) + "\n";
        }
        if (sInfo.nStatus2 > 0)
        {
            sState = sState + GetBuffDesc(sInfo.nStatus2) + "\n";
        }
        if (sInfo.nStatus3 > 0)
        {
            sState = sState + GetBuffDesc(sInfo.nStatus3) + "\n";
        }

        return sState;
    }

    string GetBuffDesc(int nBuffTypeID)
    {
        CSingleStatusUnitConfig singleStatus = CConfig.SingleStatus.GetData(nBuffTypeID);
            if (singleStatus != null)
            {
                return singleStatus.strDescription;
            }
        
        

        // An unknown status id yields an empty description.
        return string.Empty;
    }
}
