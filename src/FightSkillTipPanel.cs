/*
 * Tooltip for a skill in battle, built once in Start from CGlobalData.nowFightSkillTypeID. The
 * skill entry leads to its effect entry, and if either lookup returns null the panel destroys
 * itself at once. Start fills the icon, the name with level, the description with computed numbers
 * and the cooldown text. It then resizes the background to fit the description and places the
 * panel relative to the screen's bottom edge. The panel also closes when "strHiddenSkillTipsPanel"
 * is dispatched.
 */
using System;
using UnityEngine;

/// <summary>
/// 战斗场景内的技能提示界面
/// </summary>
public class FightSkillTipPanel : MonoBehaviour
{
    private GameObject goMainPanel;
    private UISprite sprBackground;
    private UITexture imgSkillIcon;
    private UILabel txtSkillName;
    private UILabel txtSkillDesc;
    private UILabel txtSkillCDTime;
    
    /// <summary>
    /// Screen height in UI units, measured on the first placement and reused afterwards.
    /// </summary>
    private int nSceneHeight;
    
    
    private void Awake()
    {
        this.goMainPanel        = this.transform.FindChild("MainPanel").gameObject;
        this.sprBackground      = this.goMainPanel.GetComponent<UISprite>();
        this.imgSkillIcon       = this.goMainPanel.transform.FindChild("SkillIcon/image").GetComponent<UITexture>();
        this.txtSkillName       = this.goMainPanel.transform.FindChild("txtSkillName").GetComponent<UILabel>();
        this.txtSkillDesc       = this.goMainPanel.transform.FindChild("txtSkillDesc").GetComponent<UILabel>();
        this.txtSkillCDTime     = this.goMainPanel.transform.FindChild("txtSkillCDTime").GetComponent<UILabel>();
        
        EventDispatcher.GameWorld.Regist("strHiddenSkillTipsPanel", onHiddenSkillTipPanel);   
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strHiddenSkillTipsPanel", onHiddenSkillTipPanel);
    }
    
    private void Start()
    {
        CWuSkillUnitConfig skillConfig = CConfig.Skill.GetWuSkillData(CGlobalData.nowFightSkillTypeID);
        if (skillConfig == null)
        {
            onHiddenSkillTipPanel();
            return;
        }
        
        CWuSkillEffectUnitConfig effectConfig = CConfig.SkillEffect.GetWuSkillEffectData(skillConfig.nWuSkillEffectID);
        if (effectConfig == null)
        {
            onHiddenSkillTipPanel();
            return;
        }
        
        CResManager.singleton.LoadSkillUIRes(this.imgSkillIcon, effectConfig.nIcon, string.Empty, true, false);
        
        string level = CConfig.CString.FormatStr("comm_level_en", skillConfig.nLevel);
        this.txtSkillName.text  = string.Format("{0}{1}[-]   {2}{3}", "[5fd1ff]", effectConfig.strName, "[ffd97d]", level);
        this.txtSkillDesc.text  = this.GetSkillDesc(skillConfig, effectConfig);
        // The cooldown is stored in milliseconds and converted to whole seconds by integer
        // division, so 2500 shows as 2.
        this.txtSkillCDTime.text = Utils.FormatString("[747474]", CConfig.CString.FormatStr("skill_cd_time", effectConfig.nCDTime / 1000));
        
        //根据内容高度计算背景高度
        this.sprBackground.SetDimensions(this.sprBackground.width, this.txtSkillDesc.height + 70);
        
        //根据场景高度变更
        this.ChangePanelPlace();
    }
    
    /// <summary>
    /// Fills the placeholders {0}, {1} and {2} in the effect description with the damage bonus and
    /// the physical and magic numbers, each scaled by finalDamageRate. Replace is used rather than
    /// string.Format, so other braces in the text stay as they are.
    /// </summary>
    private string GetSkillDesc(CWuSkillUnitConfig skillConfig, CWuSkillEffectUnitConfig effectConfig)
    {
        int skillDamageAddition = (int)(skillConfig.nSkillDamageAddition * CConfig.Config.finalDamageRate);
        // Attack times factor is divided by 1000 before scaling: attack 2000 with factor 1500
        // gives 3000, which is then multiplied by finalDamageRate and truncated by the int cast.
        long physicalAttack     = (int)((CGlobalData.nowShowSkillRolePhysicalAttack * skillConfig.nPhysicalAttackFactor / 1000) * CConfig.Config.finalDamageRate);
        long magicAttack        = (int)((CGlobalData.nowShowSkillRoleMagicAttack * skillConfig.nMagicAttackFactor / 1000) * CConfig.Config.finalDamageRate);
        
        string desc = effectConfig.strDes;
        desc = desc.Replace("{0}", skillDamageAddition.ToString());
        desc = desc.Replace("{1}", physicalAttack.ToString());
        desc = desc.Replace("{2}", magicAttack.ToString());

        return desc;
    }
    
    private void ChangePanelPlace()
    {
        // Zero means not yet measured; only then are the UIRoot and camera read.
        if (this.nSceneHeight == 0)
        {
            UIRoot uiRoot = UIRoot.list[0];
            if (null != uiRoot)
            {
                // pixelSizeAdjustment converts camera pixels into NGUI units so the height matches
                // local positions.
                this.nSceneHeight =
                    Mathf.RoundToInt(UICamera.mainCamera.pixelHeight * uiRoot.pixelSizeAdjustment);
            }
        }
        // x shifts the panel left by half the background width, and y places it the background
        // height plus 35 above the bottom edge. Example: a scene height of 720 and a background
        // 200 tall give y = 200 - 360 + 35 = -125.
        this.goMainPanel.transform.localPosition = new Vector3(-sprBackground.width / 2, sprBackground.height - this.nSceneHeight / 2 + 35, 0f);
    }
    
    /// <summary>
    /// Start also calls this directly when config is missing; the params array allows that call
    /// with no arguments.
    /// </summary>
    private object onHiddenSkillTipPanel(params object[] objs)
    {
        CUIManager.singleton.DestroyUI(this.gameObject, false);
        return null;
    }
}
