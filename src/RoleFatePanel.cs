/*
 * Plays a queue of role fate notices one at a time, each as a popup that fades in and rises, in
 * one of three layouts: activated, lost and star-raised. CheckRoleFate picks the next notice in
 * that priority order. The matching OnRoleFate method resets and fills its layout, and a coroutine
 * animates it and then calls CheckRoleFate again. The loop repeats until all three data getters
 * return null, and then the panel pops itself. Awake caches each layout's widgets and base
 * heights, which the reset methods restore so a tall attribute text from one notice does not carry
 * over to the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoleFatePanel : MonoBehaviour
{
    /// <summary>
    /// Seconds for the fade-in that opens every notice.
    /// </summary>
    const float DEFAULT_ACVITE_TIME = 0.5f;
    /// <summary>
    /// Rise time used when no further notice is pending after the current one.
    /// </summary>
    const float DEFAULT_POS_NORMAL_TIME = 1f;
    /// <summary>
    /// Shorter rise time used when another notice is pending, so a queue of notices plays faster.
    /// </summary>
    const float DEFAULT_POS_FAST_TIME = 0.8f;
    /// <summary>
    /// Extra pause after the rise, added only when another notice follows.
    /// </summary>
    const float DEFAULT_NEXT_DUR_TIME = 0.5f;
    /// <summary>
    /// Offset each notice rises by from its reset position at zero: 200 units up along y.
    /// </summary>
    readonly Vector3 vPosDiff = new Vector3(0f, 200f, 0f);

    // Active
    UIWidget wdgActive;
    TweenAlpha twAlphaActive;
    TweenPosition twPosActive;
    UISprite sprActiveBG;
    UILabel lblActiveFate;
    UILabel lblActiveName;
    UILabel lblActiveAttr;
    /// <summary>
    /// Heights read in Awake from the layout as built. The reset methods restore them, and the fill
    /// methods grow the widget and background from them.
    /// </summary>
    int nActiveInitHeight;
    int nActiveAttrInitHeight;

    // UpStar
    UIWidget wdgUpStar;
    TweenAlpha twAlphaUpStar;
    TweenPosition twPosUpStar;
    UISprite sprUpStarBG;
    UILabel lblUpStarName;
    UILabel lblUpStarAttr;
    int nUpStarInitHeight;
    int nUpStarAttrInitHeight;

    // Lose
    UIWidget wdgLose;
    TweenAlpha twAlphaLose;
    TweenPosition twPosLose;
    UISprite sprLoseBG;
    UILabel lblLoseName;
    UILabel lblLoseAttr;
    int nLoseInitHeight;
    int nLoseAttrInitHeight;

    /// <summary>
    /// Fetches each layout's widget, tweens, background and labels by child name, and records the
    /// base heights. It disables the tweens so none plays before a coroutine sets its from, to and
    /// duration.
    /// </summary>
    void Awake()
    {
        // Active
        wdgActive = transform.FindChild("Active").GetComponent<UIWidget>();
        twAlphaActive = wdgActive.gameObject.GetComponent<TweenAlpha>();
        twPosActive = wdgActive.gameObject.GetComponent<TweenPosition>();
        sprActiveBG = wdgActive.transform.FindChild("bg").GetComponent<UISprite>();
        lblActiveFate = wdgActive.transform.FindChild("Fate").GetComponent<UILabel>();
        lblActiveName = wdgActive.transform.FindChild("Name").GetComponent<UILabel>();
        lblActiveAttr = wdgActive.transform.FindChild("Attr").GetComponent<UILabel>();

        nActiveInitHeight = wdgActive.height;
        nActiveAttrInitHeight = lblActiveAttr.height;
        twAlphaActive.enabled = false;
        twPosActive.enabled = false;

        // UpStar
        wdgUpStar = transform.FindChild("UpStar").GetComponent<UIWidget>();
        twAlphaUpStar = wdgUpStar.gameObject.GetComponent<TweenAlpha>();
        twPosUpStar = wdgUpStar.gameObject.GetComponent<TweenPosition>();
        sprUpStarBG = wdgUpStar.transform.FindChild("bg").GetComponent<UISprite>();
        lblUpStarName = wdgUpStar.transform.FindChild("Name").GetComponent<UILabel>();
        lblUpStarAttr = wdgUpStar.transform.FindChild("Attr").GetComponent<UILabel>();

        nUpStarInitHeight = wdgUpStar.height;
        nUpStarAttrInitHeight = lblUpStarAttr.height;
        twAlphaUpStar.enabled = false;
        twPosUpStar.enabled = false;

        // Lose
        wdgLose = transform.FindChild("Lose").GetComponent<UIWidget>();
        twAlphaLose = wdgLose.gameObject.GetComponent<TweenAlpha>();
        twPosLose = wdgLose.gameObject.GetComponent<TweenPosition>();
        sprLoseBG = wdgLose.transform.FindChild("bg").GetComponent<UISprite>();
        lblLoseName = wdgLose.transform.FindChild("Name").GetComponent<UILabel>();
        lblLoseAttr = wdgLose.transform.FindChild("Attr").GetComponent<UILabel>();

        nLoseInitHeight = wdgLose.height;
        nLoseAttrInitHeight = lblLoseAttr.height;
        twAlphaLose.enabled = false;
        twPosLose.enabled = false;
    }

    void Start()
    {
        CheckRoleFate();
    }

    /// <summary>
    /// Priority is fixed: an activated fate is shown first, then a lost one, then a star raise.
    /// Only when all three getters return null does the panel close. Each coroutine calls back
    /// here, so this is also the step of the loop.
    /// </summary>
    void CheckRoleFate()
    {
        CFateUnitData fateUnitActive = CData.role.GetNewRoleFateActive();
        if (fateUnitActive != null)
        {
            OnRoleFateActive(fateUnitActive);
        }
        else
        {
            CFateUnitData fateUnitLose = CData.role.GetLoseRoleFateActive();
            if (fateUnitLose != null)
            {
                OnRoleFateLose(fateUnitLose);
            }
            else
            {
                CFateUnitData fateUnitUpStar = CData.role.GetNewRoleFateUpStar();
                if (fateUnitUpStar != null)
                {
                    OnRoleFateUpStar(fateUnitUpStar);
                }
                else
                {
                    OnRoleFateFinish();
                }
            }
        }
    }

    /// <summary>
    /// Shows only the Active layout and puts it back at zero so the rise starts from the same spot.
    /// It also restores the base heights and stops the tweens.
    /// </summary>
    void ResetActiveUI()
    {
        wdgUpStar.gameObject.SetActive(false);
        wdgLose.gameObject.SetActive(false);

        wdgActive.gameObject.SetActive(true);
        wdgActive.transform.localPosition = Vector3.zero;

        wdgActive.height = nActiveInitHeight;
        sprActiveBG.height = nActiveInitHeight;
        lblActiveAttr.height = nActiveAttrInitHeight;

        twAlphaActive.enabled = false;
        twPosActive.enabled = false;
    }

    /// <summary>
    /// Same steps as ResetActiveUI, applied to the Lose layout.
    /// </summary>
    void ResetLoseUI()
    {
        wdgActive.gameObject.SetActive(false);
        wdgUpStar.gameObject.SetActive(false);

        wdgLose.gameObject.SetActive(true);
        wdgLose.transform.localPosition = Vector3.zero;

        wdgLose.height = nLoseInitHeight;
        sprLoseBG.height = nLoseInitHeight;
        lblLoseAttr.height = nLoseAttrInitHeight;

        twAlphaLose.enabled = false;
        twPosLose.enabled = false;
    }

    /// <summary>
    /// Same steps as ResetActiveUI for the UpStar layout.
    /// </summary>
    void ResetUpStarUI()
    {
        wdgActive.gameObject.SetActive(false);
        wdgLose.gameObject.SetActive(false);

        wdgUpStar.gameObject.SetActive(true);
        wdgUpStar.transform.localPosition = Vector3.zero;

        wdgUpStar.height = nUpStarInitHeight;
        sprUpStarBG.height = nUpStarInitHeight;
        lblUpStarAttr.height = nUpStarAttrInitHeight;

        twAlphaUpStar.enabled = false;
        twPosUpStar.enabled = false;

        // Only this reset method also zeroes the widget alpha. The others leave alpha to the fade
        // tween's start value.
        wdgUpStar.alpha = 0f;
    }

    void OnRoleFateActive(CFateUnitData fateUnitActive)
    {
        ResetActiveUI();

        CRoleFateComposeUnitConfig fateComposeConfig = null;
        // nType selects the role, equipment or treasure compose lookup for 1, 2 and 3. Any other
        // value leaves the config null, so the reset layout is shown and the animation still
        // starts.
        switch(fateUnitActive.nType)
        {
            case 1:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(fateUnitActive.nID);
                break;
            case 2:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleEquipmentComoseByID(fateUnitActive.nID);
                break;
            case 3:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(fateUnitActive.nID);
                break;
        }

        if (fateComposeConfig != null)
        {
            // roleData is used without a null check, so the fate's role ID must exist in
            // CData.role.
            CRoleUnitData roleData = CData.role.GetRoleByID(fateUnitActive.nRoleID);
            string strRoleName = CStringUtils.GetRoleName(roleData.nTypeID, 2, roleData.nRank);
            string strFate = CConfig.CString.FormatStr("roleFatePanelGet", strRoleName, fateComposeConfig.strName);
            lblActiveFate.text = strFate;

            lblActiveName.text = CConfig.CString.FormatStr("roleFatePanelActiveName", fateComposeConfig.strName);
            lblActiveName.text = string.Empty;

            lblActiveAttr.text = string.Empty;

            // Activation shows the config's single attribute nAattr_id. An ID of zero leaves the
            // attribute text empty.
            int attribId = fateComposeConfig.nAattr_id;
            if (attribId != 0)
            {
                CAttribUnitConfig attribConfig = CConfig.Attrib.GetAttrubByID(attribId);
                if (attribConfig != null)
                {
                    // The [a2ff00] prefix is an NGUI color tag that tints the attribute text.
                    string strAttrib = "[a2ff00]" + attribConfig.strDesc;
                    lblActiveAttr.text = strAttrib;

                    // The label's height after setting the text is compared with its base height.
                    // For example, a base of 30 and a new height of 54 give a delta of 24, so the
                    // widget and background grow from their base height by 24. A zero or negative
                    // delta keeps the reset heights.
                    int nDelta = lblActiveAttr.height - nActiveAttrInitHeight;
                    if (nDelta > 0)
                    {
                        wdgActive.height = nActiveInitHeight + nDelta;
                        sprActiveBG.height = nActiveInitHeight + nDelta;
                    }
                }
            }


        }
        // The animation starts whether or not a config was found.
        StartCoroutine(OnRoleFateActive());
    }

    void OnRoleFateLose(CFateUnitData fateUnitLose)
    {
        // Same flow as activation, but the attribute comes from the fate's star level through
        // GetAttribTypeIDByStar(nStar) and is tinted with the [ff3131] color tag.
        ResetLoseUI();

        CRoleFateComposeUnitConfig fateComposeConfig = null;
        switch (fateUnitLose.nType)
        {
            case 1:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(fateUnitLose.nID);
                break;
            case 2:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleEquipmentComoseByID(fateUnitLose.nID);
                break;
            case 3:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(fateUnitLose.nID);
                break;
        }

        if (fateComposeConfig != null)
        {
            string strOr = CConfig.CString.GetStr("roleFatePanelActiveSplit");
            lblLoseName.text = CConfig.CString.FormatStr("roleFatePanelLoseName", fateComposeConfig.strName);

            lblLoseAttr.text = string.Empty;
            
            int attribId = fateComposeConfig.GetAttribTypeIDByStar(fateUnitLose.nStar);
            if (attribId != 0)
            {
                CAttribUnitConfig attribConfig = CConfig.Attrib.GetAttrubByID(attribId);
                if (attribConfig != null)
                {
                    string strAttrib = "[ff3131]" + attribConfig.strDesc;
                    lblLoseAttr.text = strAttrib;

                    int nDelta = lblLoseAttr.height - nLoseAttrInitHeight;
                    if (nDelta > 0)
                    {
                        wdgLose.height = nLoseInitHeight + nDelta;
                        sprLoseBG.height = nLoseInitHeight + nDelta;
                    }
                }
            }
        }
        StartCoroutine(OnRoleFateLose());
    }

    void OnRoleFateUpStar(CFateUnitData fateUnitUpStar)
    {
        ResetUpStarUI();

        CRoleFateComposeUnitConfig fateComposeConfig = null;
        // Only types 1 and 3 are looked up here. Any other type leaves the config null and the
        // labels as they were before the animation.
        switch (fateUnitUpStar.nType)
        {
            case 1:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleComoseByID(fateUnitUpStar.nID);
                break;
            case 3:
                fateComposeConfig = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(fateUnitUpStar.nID);
                break;
        }

        if (fateComposeConfig != null)
        {
            lblUpStarName.text = CConfig.CString.FormatStr("roleFatePanelUpStarName", fateComposeConfig.strName, fateUnitUpStar.nStar);
            // The change is shown only when the previous star (nStarLast) and the new star (nStar)
            // both map to non-zero attribute IDs that both resolve to configs. Otherwise the
            // attribute text stays empty.
            int nAttribTypeIDLast = fateComposeConfig.GetAttribTypeIDByStar(fateUnitUpStar.nStarLast);
            int nAttribTypeIDNext = fateComposeConfig.GetAttribTypeIDByStar(fateUnitUpStar.nStar);

            lblUpStarAttr.text = string.Empty;
            if (nAttribTypeIDLast != 0 && nAttribTypeIDNext != 0)
            {
                CAttribUnitConfig attribConfigLast = CConfig.Attrib.GetAttrubByID(nAttribTypeIDLast);
                CAttribUnitConfig attribConigNext = CConfig.Attrib.GetAttrubByID(nAttribTypeIDNext);
                if (attribConfigLast != null && attribConigNext != null)
                {
                    string strAttribNamePre = CConfig.CString.GetStr("roleFatePanelActiveAttrNamePre");
                    string strAttribValuePre = CConfig.CString.GetStr("roleFatePanelActiveAttrPre");

                    // The previous-star config is passed as the base and the new-star config as
                    // the compared one, so values that rise use style 2 and values that drop use
                    // style 3.
                    string strAttrib = GetChangeAttrString(attribConfigLast, attribConigNext,
                        "roleFatePanelUpStarAttribStyle1", "roleFatePanelUpStarAttribStyle2", "roleFatePanelUpStarAttribStyle3");
                    lblUpStarAttr.text = strAttrib;

                    // Same height growth as activation: the widget and background grow by however
                    // much the attribute label's height exceeds its base.
                    int nDelta = lblUpStarAttr.height - nUpStarAttrInitHeight;
                    if (nDelta > 0)
                    {
                        wdgUpStar.height = nUpStarInitHeight + nDelta;
                        sprUpStarBG.height = nUpStarInitHeight + nDelta;
                    }
                }
            }
        }
        StartCoroutine(OnRoleFateUpStar());
    }

    IEnumerator OnRoleFateActive()
    {
        // Whether another fate is pending is read once, before the animation starts. The popup
        // fades in over 0.5 s, rises 200 units over 0.8 s if a fate is pending or 1 s if not, then
        // pauses 0.5 s if one is pending. This gives 1.8 s when a notice follows and 1.5 s for the
        // last one.
        bool bExistNextRoleFate = CRoleData.singleton.IsExistNewRoleFate();
        twAlphaActive.enabled = true;
        twAlphaActive.from = 0f;
        twAlphaActive.to = 1f;
        twAlphaActive.duration = DEFAULT_ACVITE_TIME;
        // ResetToBeginning before PlayForward makes the reused tween replay from its from value on
        // every notice.
        twAlphaActive.ResetToBeginning();
        twAlphaActive.PlayForward();

        yield return new WaitForSeconds(DEFAULT_ACVITE_TIME);

        float fPosTime = bExistNextRoleFate ? DEFAULT_POS_FAST_TIME : DEFAULT_POS_NORMAL_TIME;
        twPosActive.enabled = true;
        twPosActive.from = Vector3.zero;
        twPosActive.to = vPosDiff;
        twPosActive.duration = fPosTime;
        twPosActive.ResetToBeginning();
        twPosActive.PlayForward();

        yield return new WaitForSeconds(fPosTime);

        if (bExistNextRoleFate)
        {
            yield return new WaitForSeconds(DEFAULT_NEXT_DUR_TIME);
        }

        CheckRoleFate();
    }

    IEnumerator OnRoleFateLose()
    {
        // Same timing as the activation coroutine, driving the Lose tweens.
        bool bExistNextRoleFate = CRoleData.singleton.IsExistNewRoleFate();
        twAlphaLose.enabled = true;
        twAlphaLose.from = 0f;
        twAlphaLose.to = 1f;
        twAlphaLose.duration = DEFAULT_ACVITE_TIME;
        twAlphaLose.ResetToBeginning();
        twAlphaLose.PlayForward();

        yield return new WaitForSeconds(DEFAULT_ACVITE_TIME);

        float fPosTime = bExistNextRoleFate ? DEFAULT_POS_FAST_TIME : DEFAULT_POS_NORMAL_TIME;
        twPosLose.enabled = true;
        twPosLose.from = Vector3.zero;
        twPosLose.to = vPosDiff;
        twPosLose.duration = fPosTime;
        twPosLose.ResetToBeginning();
        twPosLose.PlayForward();

        yield return new WaitForSeconds(fPosTime);

        if (bExistNextRoleFate)
        {
            yield return new WaitForSeconds(DEFAULT_NEXT_DUR_TIME);
        }

        CheckRoleFate();
    }

    IEnumerator OnRoleFateUpStar()
    {
        // Same timing as the activation coroutine, driving the UpStar tweens.
        bool bExistNextRoleFate = CRoleData.singleton.IsExistNewRoleFate();
        twAlphaUpStar.enabled = true;
        twAlphaUpStar.from = 0f;
        twAlphaUpStar.to = 1f;
        twAlphaUpStar.duration = DEFAULT_ACVITE_TIME;
        twAlphaUpStar.ResetToBeginning();
        twAlphaUpStar.PlayForward();

        yield return new WaitForSeconds(DEFAULT_ACVITE_TIME);

        float fPosTime = bExistNextRoleFate ? DEFAULT_POS_FAST_TIME : DEFAULT_POS_NORMAL_TIME;
        twPosUpStar.enabled = true;
        twPosUpStar.from = Vector3.zero;
        twPosUpStar.to = vPosDiff;
        twPosUpStar.duration = fPosTime;
        twPosUpStar.ResetToBeginning();
        twPosUpStar.PlayForward();

        yield return new WaitForSeconds(fPosTime);

        if (bExistNextRoleFate)
        {
            yield return new WaitForSeconds(DEFAULT_NEXT_DUR_TIME);
        }

        CheckRoleFate();
    }

    void OnRoleFateFinish()
    {
        // Reached only when CheckRoleFate finds no notice of any kind, which ends the loop.
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// 获得改变属性的字符串
    /// </summary>
    /// <param name="attBaseConfig">基础属性配置</param>
    /// <param name="attLastConfig">比较属性配置</param>
    /// <param name="strKeyStyle1">属性不变样式</param>
    /// <param name="strKeyStyle2">属性增加样式</param>
    /// <param name="strKeyStyle3">属性减少样式</param>
    /// <param name="isPercentModel">百分比模式</param>
    public string GetChangeAttrString(CAttribUnitConfig attBaseConfig, CAttribUnitConfig attLastConfig
        , string strKeyStyle1, string strKeyStyle2, string strKeyStyle3, bool isPercentModel = false)
    {
        string strResult = string.Empty;
        // Each entry carries an attribute name with its value in the base config and in the
        // compared config.
        List<AttribCompInfo> resultList = Utils.ComparisonAttribConfig(attBaseConfig, attLastConfig, true, true);
        for (int i = 0; i < resultList.Count; ++i)
        {
            // The sign of last minus base picks the style key. Zero uses style 1 with the base
            // value. A positive difference uses style 2 with the base value and the gain. A
            // negative difference uses style 3 with the base value and the loss made positive. For
            // example, base 100 and last 130 give 30 and style 2, while base 100 and last 80 give
            // -20 and style 3 with 20.
            int nSubValue = resultList[i].lastAttrib - resultList[i].baseAttrib;
            if (nSubValue == 0)
            {
                strResult += CConfig.CString.FormatStr(strKeyStyle1, resultList[i].strAttribName, CAttribUnitConfig.GetAdditionDesc(resultList[i].baseAttrib));
            }
            else if (nSubValue > 0)
            {
                if (isPercentModel)
                {
                    // In percent mode the third argument is the fixed text 10%, whatever the
                    // difference is.
                    int nPercent = 10;
                    strResult += CConfig.CString.FormatStr(strKeyStyle2, resultList[i].strAttribName, CAttribUnitConfig.GetAdditionDesc(resultList[i].baseAttrib), nPercent.ToString() + "%");
                }
                else
                {
                    strResult += CConfig.CString.FormatStr(strKeyStyle2, resultList[i].strAttribName, CAttribUnitConfig.GetAdditionDesc(resultList[i].baseAttrib), CAttribUnitConfig.GetAdditionDesc(nSubValue));
                }
            }
            else
            {
                if (isPercentModel)
                {
                    int nPercent = 10;
                    strResult += CConfig.CString.FormatStr(strKeyStyle3, resultList[i].strAttribName, CAttribUnitConfig.GetAdditionDesc(resultList[i].baseAttrib), nPercent.ToString() + "%");
                }
                else
                {
                    strResult += CConfig.CString.FormatStr(strKeyStyle3, resultList[i].strAttribName, CAttribUnitConfig.GetAdditionDesc(resultList[i].baseAttrib), CAttribUnitConfig.GetAdditionDesc(-nSubValue));
                }
            }

            // A newline separates entries, with none after the last, so an empty list returns an
            // empty string.
            if (i < resultList.Count - 1)
            {
                strResult += "\n";
            }
        }

        return strResult;
    }
}
