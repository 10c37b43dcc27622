/*
 * Fills a scrollable role detail panel with attribute values from one of two sources: a live
 * attribute record for an owned role, or base attributes built from a role type's config. Awake
 * binds every stat label and the aptitude sprite by fixed child paths under "Scroll View". Both
 * fill paths write into those same fields, so whichever ran last decides what is shown.
 * UpdateAttrib also rewinds the scroll view before writing, while UpdateDisplayByConfig leaves the
 * scroll position alone. When the role (live path) or role type (config path) is not found,
 * nothing is written and earlier text stays.
 */
using UnityEngine;

/// <summary>
/// Expected on the object that contains "Scroll View"; every lookup path below is relative to this
/// component's transform.
/// </summary>
public class RoleGrowUpPageDetailInfoPanel : MonoBehaviour
{

    /// <summary> 基础属性 </summary>
    GameObject goBase;
    /// <summary> 攻击属性 </summary>
    GameObject goAttack;
    /// <summary> 防御属性 </summary>
    GameObject goDefens;


    /// <summary> 生命值标签 </summary>
    private UILabel m_labelLife;
    /// <summary> 普通攻击标签 </summary>
    private UILabel m_labelAttack;
    /// <summary> 物攻标签 </summary>
    private UILabel m_labelPhysicalAttack;
    /// <summary> 法攻标签 </summary>
    private UILabel m_labelMagicAttack;
    /// <summary> 物防标签 </summary>
    private UILabel m_labelPhysicalDefense;
    /// <summary> 法防标签 </summary>
    private UILabel m_labelMagicDefense;
    /// <summary> 移动速度标签 </summary>
    private UILabel m_labelMoveSpeed;
    /// <summary> 资质标签 </summary>
    private UILabel m_labelAptitude;
    /// <summary> 角色描述标签 </summary>
    private UILabel m_labelRoleDesc;
    /// <summary> 资质星星精灵对象 </summary>
    private UISprite m_sprAptitude;

    //攻击属性
    /// <summary> 物攻穿透标签 </summary>
    private UILabel m_labelPhysicalThrough;
    /// <summary> 法攻穿透标签 </summary>
    private UILabel m_labelMagicThrough;
    /// <summary> 物攻吸血标签 </summary>
    private UILabel m_labelPhysicalVampire;
    /// <summary> 法攻吸血标签 </summary>
    private UILabel m_labelMagicVampire;
    /// <summary> 暴击标签 </summary>
    private UILabel m_labelCrit;
    /// <summary> 暴伤标签 </summary>
    private UILabel m_labelCritDamage;
    /// <summary> 攻速标签 </summary>
    private UILabel m_labelAttackSpeed;
    /// <summary> 技能CD标签 </summary>
    private UILabel m_labelSkillCoolTime;
    /// <summary> 命中标签 </summary>
    private UILabel m_labelHit;
    //防御属性
    /// <summary> 物防提升标签 </summary>
    private UILabel m_labelPhysicalProtective;
    /// <summary> 法提升标签 </summary>
    private UILabel m_labelMagicProtective;
    /// <summary> 物攻反伤标签 </summary>
    private UILabel m_labelPhysicalRebound;
    /// <summary> 法攻反伤标签 </summary>
    private UILabel m_labelMagicRebound;
    /// <summary> 反击时伤害暴击标签 </summary>
    private UILabel m_labelCounterDamageCrit;
    /// <summary> 反击时暴击标签 </summary>
    private UILabel m_labelCounterCrit;
    /// <summary> 防御时回血标签 </summary>
    private UILabel m_labelLifeRecover;
    /// <summary> 闪避标签 </summary>
    private UILabel m_labelDodge;




    private ExButton btnDetails;

    /// <summary>
    /// Binds all UI references once. Each lookup assumes its child exists: Transform.Find returns
    /// null for a missing path, so the chained .gameObject or GetComponent call then throws and the
    /// rest of Awake does not run.
    /// </summary>
    void Awake()
    {
        // The three section roots are found first because the stat label lookups below search
        // relative to them, so renaming a section breaks every label under it.
        goBase = transform.FindChild("Scroll View/RoleBaseInfo").gameObject;
        goAttack = transform.FindChild("Scroll View/RoleAttackInfo").gameObject;
        goDefens = transform.FindChild("Scroll View/RoleDefenInfo").gameObject;

        // Aptitude text, role description and aptitude sprite sit in a separate RoleAptitude
        // group, not under any of the three section roots.
        m_labelAptitude = transform.FindChild("Scroll View/RoleAptitude/txtAptitude").GetComponent<UILabel>();
        m_labelRoleDesc = transform.FindChild("Scroll View/RoleAptitude/txtBaseDesc").GetComponent<UILabel>();
        m_sprAptitude = transform.FindChild("Scroll View/RoleAptitude/sprAptitude").GetComponent<UISprite>();

        // Each stat row is a txtAttrib node whose txtValue child holds the number; only that value
        // child is kept, and the row caption is left as authored.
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
        // This label is bound to the txtAttribNormalAttackAddition row, and both fill methods
        // write the normal-attack-addition value into it.
        m_labelCounterDamageCrit = goDefens.transform.FindChild("txtAttribNormalAttackAddition/txtValue").GetComponent<UILabel>();
        m_labelCounterCrit = goDefens.transform.FindChild("txtAttribCritCounter/txtValue").GetComponent<UILabel>();
        m_labelLifeRecover = goDefens.transform.FindChild("txtAttribLifeRecover/txtValue").GetComponent<UILabel>();
        m_labelDodge = goDefens.transform.FindChild("txtAttribDodge/txtValue").GetComponent<UILabel>();


    }

    /// <summary>
    /// Public entry for showing a role type's base stats from config; it delegates directly and,
    /// unlike UpdateAttrib, does not reset the scroll position.
    /// </summary>
    public void UpdateDisplayByConfig(int nRoleTypeID)
    {
        ShowAttribInfoByRoleType(nRoleTypeID);
    }

    /// <summary>
    /// 重置界面坐标
    /// </summary>
    public void ResetPosition()
    {
        // Looks up the scroll view on every call instead of caching it; if the Scroll View child
        // has no UIScrollView, the reset is skipped.
        UIScrollView sc = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        if (sc != null)
        {
            sc.ResetPosition();
            // The relative move of (0, 20, 0) is applied after ResetPosition, so the offset is
            // measured from the reset origin rather than from wherever the user had scrolled.
            sc.MoveRelative(new Vector3(0, 20, 0));
        }
    }

    /// <summary>
    /// Shows a live attribute record. The record's nGeneralsID selects the owned role, and that
    /// role's type config supplies the factors for combined attack and the aptitude display.
    /// </summary>
    public void UpdateAttrib(Network.stRoleFullAttrib st)
    {
        // A null record returns before anything else, including the scroll reset.
        if (st == null)
            return;

        // The scroll rewinds before the role lookup, so it happens even when the role is not found
        // and no label changes.
        ResetPosition();

        CRoleUnitData role = CData.role.GetRoleByID(st.nGeneralsID);
        if (role != null)
        {
            CRoleTypeUnitConfig type = CConfig.RoleType.GetRoleTypeByID(role.nTypeID);
            if (type != null)
            {
                // Combined attack weights physical and magic attack by the type's two transfer
                // factors, computed in int, then integer-divides by 1000, truncating. Example:
                // physical 500 with factor 1200 and magic 300 with factor 800 gives (600000 +
                // 240000) / 1000 = 840.
                int attackValue = (st.nPhysicalAttack * type.nPowerTranferFactor + st.nMagicAttack * type.nIntelligenceTranferFactor) / 1000;

                m_labelAptitude.text = string.Empty;
                string roleDesc = CConfig.RoleOriginal.GetRoleDescInfo(type.nPartnerType);
                m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(roleDesc, type.nAptitude);

                // The role's own methods derive the three normal-attack stages from the combined
                // attack, and they are joined as first/second/third. The leading string.Empty
                // makes the + chain string concatenation from the start.
                m_labelAttack.text = string.Empty + role.GetFirstNormalAttack(attackValue) + "/" + role.GetSecendNormalAttack(attackValue) + "/" +
                role.GetThirdNormalAttack(attackValue);

                // Aptitude is shown as a sprite chosen by the type's ID, while the aptitude text
                // label is blanked on this path.
                if (m_sprAptitude != null)
                {
                    Utils.SetActiveSafety(m_sprAptitude, true);
                    m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(type.nID);
                }
            }
            else
            {
                // Without a type config, aptitude and description are blanked, the attack stages
                // are computed from a combined attack of 0, and the aptitude sprite is hidden.
                m_labelAptitude.text = string.Empty;
                m_labelRoleDesc.text = string.Empty;

                m_labelAttack.text = string.Empty + role.GetFirstNormalAttack(0) + "/" + role.GetSecendNormalAttack(0) + "/" +
               role.GetThirdNormalAttack(0) ;
                Utils.SetActiveSafety(m_sprAptitude, false);
            }

            // Base stats are written as plain integers straight from the record, whether or not
            // the type config was found.
            m_labelLife.text = st.nLife.ToString();
            m_labelPhysicalAttack.text = st.nPhysicalAttack.ToString();
            m_labelMagicAttack.text = st.nMagicAttack.ToString();
            m_labelPhysicalDefense.text = st.nPhysicalDefense.ToString();
            m_labelMagicDefense.text = st.nMagicDefense.ToString();
            m_labelMoveSpeed.text = st.nMoveSpeed.ToString();

            // Secondary stats go through CAttribUnitConfig.GetAdditionDesc with the same (2, true)
            // arguments for every row; ClearDisplay writes "0%" into these same labels.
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
            // The record fields nLifeCover and nDoge feed the life recover and dodge labels.
            m_labelLifeRecover.text = CAttribUnitConfig.GetAdditionDesc(st.nLifeCover, 2, true);
            m_labelDodge.text = CAttribUnitConfig.GetAdditionDesc(st.nDoge, 2, true);
        }
    }

    /// <summary> 获取属性根据角色类型 </summary>
    private void ShowAttribInfoByRoleType(int nRoleTypeID)
    {
        // An unknown type ID leaves every label unchanged; nothing is written until the config is
        // found.
        CRoleTypeUnitConfig type = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if (type != null)
        {
            // A fresh CAttribUnitData initialised from the type ID supplies the base values. Here
            // the three attack stages come precomputed, whereas the live path derives them from
            // combined attack.
            CAttribUnitData attrib = new CAttribUnitData().InitByRoleTypeID(nRoleTypeID);

            m_labelLife.text = attrib.nLife.ToString();
            // Utils.FormatString joins the three stage values with "/" separators, giving the same
            // first/second/third layout as the live path.
            m_labelAttack.text = Utils.FormatString(attrib.nFirstAttackDamage, "/", attrib.nSecendAttackDamage, "/", attrib.nThirdAttackDamage);
            m_labelPhysicalAttack.text = attrib.nPhysicalAttack.ToString();
            m_labelMagicAttack.text = attrib.nMagicAttack.ToString();
            m_labelPhysicalDefense.text = attrib.nPhysicalDefense.ToString();
            m_labelMagicDefense.text = attrib.nMagicDefense.ToString();
            m_labelMoveSpeed.text = attrib.nMoveSpeed.ToString();
           
            // Aptitude handling matches the live path: the text is blanked, the description comes
            // from the partner type filtered through the type's aptitude, and the sprite is chosen
            // by type ID.
            m_labelAptitude.text = string.Empty;
            string roleDesc = CConfig.RoleOriginal.GetRoleDescInfo(type.nPartnerType);
            m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(roleDesc, type.nAptitude);
            if (m_sprAptitude != null)
            {
                Utils.SetActiveSafety(m_sprAptitude, true);
                m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(type.nID);
            }

            // Config values are formatted with CAttribUnitData.GetAdditionDesc and (true, true), a
            // different formatter and argument set from the (2, true) call used for live records.
            m_labelPhysicalThrough.text = CAttribUnitData.GetAdditionDesc(attrib.nPhysicalThrough, true, true);
            m_labelMagicThrough.text = CAttribUnitData.GetAdditionDesc(attrib.nMagicThrough, true, true);
            m_labelPhysicalVampire.text = CAttribUnitData.GetAdditionDesc(attrib.nPhysicalVampire, true, true);
            m_labelMagicVampire.text = CAttribUnitData.GetAdditionDesc(attrib.nMagicVampire, true, true);
            m_labelCrit.text = CAttribUnitData.GetAdditionDesc(attrib.nCrit, true, true);
            m_labelCritDamage.text = CAttribUnitData.GetAdditionDesc(attrib.nCritDamage, true, true);
            m_labelAttackSpeed.text = CAttribUnitData.GetAdditionDesc(attrib.nAttackSpeed, true, true);
            m_labelSkillCoolTime.text = CAttribUnitData.GetAdditionDesc(attrib.nSkillCoolTime, true, true);
            m_labelHit.text = CAttribUnitData.GetAdditionDesc(attrib.nHit, true, true);

            m_labelPhysicalProtective.text = CAttribUnitData.GetAdditionDesc(attrib.nPhysicalProtective, true, true);
            m_labelMagicProtective.text = CAttribUnitData.GetAdditionDesc(attrib.nMagicProtective, true, true);
            m_labelPhysicalRebound.text = CAttribUnitData.GetAdditionDesc(attrib.nPhysicalDamageRebound, true, true);
            m_labelMagicRebound.text = CAttribUnitData.GetAdditionDesc(attrib.nMagicDamageRebound, true, true);
            m_labelCounterDamageCrit.text = CAttribUnitData.GetAdditionDesc(attrib.nNormalAttackAddition, true, true);
            // The config field names differ from the record's (nCritCounter, nLifeRecover, nDodge
            // versus nCounterCrit, nLifeCover, nDoge) but fill the same labels.
            m_labelCounterCrit.text = CAttribUnitData.GetAdditionDesc(attrib.nCritCounter, true, true);
            m_labelLifeRecover.text = CAttribUnitData.GetAdditionDesc(attrib.nLifeRecover, true, true);
            m_labelDodge.text = CAttribUnitData.GetAdditionDesc(attrib.nDodge, true, true);

        }
    }

    /// <summary> 清空点面 </summary>
    private void ClearDisplay()
    {
        // Flat stats are reset to "0" and percentage-style stats to "0%". The aptitude text is
        // emptied and the sprite hidden, and the role description label is not touched.
        string strZero = "0";
        string strZeroPer = "0%";

        m_labelLife.text = strZero;
        m_labelAttack.text = strZero;
        m_labelPhysicalAttack.text = strZero;
        m_labelMagicAttack.text = strZero;
        m_labelPhysicalDefense.text = strZero;
        m_labelMagicDefense.text = strZero;
        m_labelMoveSpeed.text = strZero;
        m_labelAptitude.text = string.Empty;
        Utils.SetActiveSafety(m_sprAptitude, false);

        m_labelPhysicalThrough.text = strZeroPer;
        m_labelMagicThrough.text = strZeroPer;
        m_labelPhysicalVampire.text = strZeroPer;
        m_labelMagicVampire.text = strZeroPer;
        m_labelCrit.text = strZeroPer;
        m_labelCritDamage.text = strZeroPer;
        m_labelAttackSpeed.text = strZeroPer;
        m_labelSkillCoolTime.text = strZeroPer;
        m_labelHit.text = strZeroPer;

        m_labelPhysicalProtective.text = strZeroPer;
        m_labelMagicProtective.text = strZeroPer;
        m_labelPhysicalRebound.text = strZeroPer;
        m_labelMagicRebound.text = strZeroPer;
        m_labelCounterDamageCrit.text = strZeroPer;
        m_labelCounterCrit.text = strZeroPer;
        m_labelLifeRecover.text = strZeroPer;
        m_labelDodge.text = strZeroPer;
    }
}
