/*
 * Drives the top strip of the fight HUD: when fight data is reported ready, it hides all seven
 * mode widgets, turns on the one that matches the current duplicate type and fills its fixed text,
 * and may also turn on the pursuit bar based on the battle type. After that, a throttled Update
 * refreshes the live parts of whichever widgets are active: pursuit progress, wave progress with
 * its countdown, and the two match clocks. Every widget reference is looked up once in Awake, so
 * the child paths there must match the prefab. The NMRQ countdown ends through a delayed Invoke
 * that starts the fight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightHudMainPanelSubTopInfo : MonoBehaviour
{
    /// <summary>
    /// Fraction of the escort route, from 0 to 1, that the enemy must cover before the warning
    /// sprite shows; UpdatePursuit compares it against the enemy schedule.
    /// </summary>
    private const float DFEAULT_PURSUIT_WARNING = 0.7f;
    /// <summary>
    /// Seconds the pursuit warning stays visible; passed to timerPursuitWarning when the warning
    /// fires.
    /// </summary>
    private const float DFEAULT_PURSUIT_WARNING_TIMES = 2.5f;

    /// <summary>
    /// Delay in seconds between mode setup and NMRQDone; it also sets the countdown target
    /// fNMRQTimeDone, so the countdown sprite and the fight start stay in step.
    /// </summary>
    private const float DFEAULT_NMRQ_WARNING = 3f;

    private GameObject objArena;                //竞技场widget
    private GameObject objPursuit;              //追击widget
    private GameObject objNMRQ;                 //怒目瑞佉模式
    private GameObject objTreasure;             //秘境里迦
    private GameObject objBoss;                 //世界boss
    private GameObject objMilitray;             //阵营战（匹配）
    private GameObject objCityGurad;            //城池攻防战（匹配）

    //私有变量
    private UILabel txtLeftPlayerName;              //左边玩家名字
    private UILabel txtLeftPlayerForce;             //左边玩家战力
    private UILabel txtRightPlayerName;             //右边玩家名字
    private UILabel txtRightPlayerForce;            //右边玩家战力
    private UILabel lblArenaLeftTime;               //竞技场剩余计时
    /// <summary>
    /// Time.time of the last throttled refresh in Update; it starts at 0, so the first frame past
    /// the interval refreshes.
    /// </summary>
    private float lastUpdateTime;
    /// <summary>
    /// Arena limit in whole seconds: the config value divided by 1000 with integer division, e.g.
    /// 90500 gives 90. It is set each time an arena-type fight is set up.
    /// </summary>
    private Int32 nArenaTimeLimit;

    /// <summary>
    /// Keeps the pursuit warning on screen for DFEAULT_PURSUIT_WARNING_TIMES; cleared whenever a
    /// pursuit fight is set up.
    /// </summary>
    private CTimer timerPursuitWarning = new CTimer();
    private UILabel uiLabelPursuitTip;
    private UISlider uiSliderPursuit;
    private UISprite uiSpritePursuitSelf;
    private UISprite uiSpritePursuitEnemy;
    private UISprite uiSpritePursuitWarning;
    /// <summary>
    /// Latches after the warning fires, so it shows at most once per fight setup; UpdateUI resets
    /// it.
    /// </summary>
    private Boolean  bPursuitWarning;

    /// <summary>
    /// Read from the foreground sprite in Awake and used as the pixel span for both markers, e.g.
    /// width 400 at schedule 0.25 puts a marker at x = 100.
    /// </summary>
    private Int32 nPursuitWidth;                     //追击进度条长度

    private UISprite uiSpriteNMRQWarning;           //开始模式蒙版
    private UISprite uiSpriteNMRQWaitTime;          //开始模式倒计时
    private UISlider uiSliderNMRQ;                  //模式进度条
    private UISprite uiSpriteNMRQForeground;        //前景
    private UISprite uiSpriteNMRQPointSrc;          //标记点
    /// <summary>
    /// Read from the foreground sprite in Awake; the step markers are spaced evenly across it.
    /// </summary>
    private Int32    nNMRQWidth;                    //进度条长度
    /// <summary>
    /// Time.time at which the countdown reaches zero; UpdateNMRQ subtracts the current time from
    /// it.
    /// </summary>
    private Single fNMRQTimeDone;                   //模式完成时间
    /// <summary>
    /// Marker clones for the current mode; they are destroyed and rebuilt on each setup so they
    /// never pile up.
    /// </summary>
    private List<GameObject> lstNMRQPoint = new List<GameObject>();

    private GameObject goTreasureBuff;              //秘境buff
    private UILabel uiLabelTreasureBuffHP;
    private UILabel uiLabelTreasureBuffATT;
    private UILabel uiLabelTreasureBuffDEF;
    
    private UILabel uiLabelTreasureCenter;          //中间名称
    // tween
    private TweenAlpha twAlphaTreasureCenter;
    private TweenPosition twPosTreasureCenter;
    private TweenScale twScaleTreasureCenter;

    private GameObject goBossBuff;              //世界boss buff
    private UILabel uiLabelBossBuffHP;
    private UILabel uiLabelBossBuffATT;
    private UILabel uiLabelBossBuffDEF;
    
    private UILabel uiLabelMilitrayCenter;          //中间名称

    private UILabel txtCityGuardLeftPlayerName;     //城池攻防 左边玩家名字
    private UILabel txtCityGuardLeftPlayerForce;    //城池攻防 左边玩家战斗力
    private UILabel txtCityGuardRightPlayerName;    //城池攻防 右边玩家名字
    private UILabel txtCityGuardRightPlayerForce;   //城池攻防 右边玩家战斗力
    private UILabel lblCityGuardLeftTime;           //城池攻防战剩余时间
    /// <summary>
    /// City-guard limit in whole seconds, derived the same way as nArenaTimeLimit.
    /// </summary>
    private Int32 nCityGuardTimeLimit;

    /// <summary>
    /// Looks up every widget by a fixed child path. FindChild returns null for a missing path, so a
    /// renamed child fails here with a null reference.
    /// </summary>
    private void Awake()
    {
        objArena = transform.FindChild("Arena").gameObject;
        objPursuit = transform.FindChild("Pursuit").gameObject;
        objNMRQ = transform.FindChild("NMRQ").gameObject;
        objTreasure = transform.FindChild("Treasure").gameObject;
        objBoss = transform.FindChild("Boss").gameObject;
        objMilitray = transform.FindChild("Militray").gameObject;
        objCityGurad = transform.FindChild("CityGuard").gameObject;

        //竞技场条
        txtLeftPlayerName   = objArena.transform.FindChild("txtLeftName").GetComponent<UILabel>();
        txtLeftPlayerForce  = objArena.transform.FindChild("txtLeftForce").GetComponent<UILabel>();
        txtRightPlayerName  = objArena.transform.FindChild("txtRightName").GetComponent<UILabel>();
        txtRightPlayerForce = objArena.transform.FindChild("txtRightForce").GetComponent<UILabel>();
        lblArenaLeftTime    = objArena.transform.FindChild("LeftTime").GetComponent<UILabel>();

        //追击条
        uiLabelPursuitTip = objPursuit.transform.FindChild("Tip").GetComponent<UILabel>();
        uiSliderPursuit = objPursuit.transform.FindChild("Pro").GetComponent<UISlider>();
        UISprite sprForePursuit = uiSliderPursuit.transform.FindChild("Foreground").GetComponent<UISprite>();
        // Read once here; it becomes the pixel range the self and enemy markers move across.
        nPursuitWidth = sprForePursuit.width;
        uiSpritePursuitSelf = sprForePursuit.transform.FindChild("Self").GetComponent<UISprite>();
        uiSpritePursuitEnemy = sprForePursuit.transform.FindChild("enemy").GetComponent<UISprite>();
        uiSpritePursuitWarning = objPursuit.transform.FindChild("Warning").GetComponent<UISprite>();
        // The warning starts hidden; UpdatePursuit shows it once the enemy crosses the threshold.
        uiSpritePursuitWarning.gameObject.SetActive(false);

        //怒目瑞佉模式
        uiSliderNMRQ = objNMRQ.transform.FindChild("Pro").GetComponent<UISlider>();
        uiSpriteNMRQForeground = uiSliderNMRQ.transform.FindChild("Foreground").GetComponent<UISprite>();
        nNMRQWidth = uiSpriteNMRQForeground.width;
        uiSpriteNMRQPointSrc = uiSpriteNMRQForeground.transform.FindChild("Point").GetComponent<UISprite>();
        uiSpriteNMRQWarning = objNMRQ.transform.FindChild("Warning").GetComponent<UISprite>();
        uiSpriteNMRQWaitTime = objNMRQ.transform.FindChild("Waittime").GetComponent<UISprite>();

        uiSpriteNMRQWarning.gameObject.SetActive(false);
        uiSpriteNMRQWaitTime.gameObject.SetActive(false);
        // The Point sprite is only a template: it stays hidden, and UpdateUI clones one copy per
        // step.
        uiSpriteNMRQPointSrc.gameObject.SetActive(false);

        //秘境里迦
        goTreasureBuff      = objTreasure.transform.FindChild("Buff").gameObject;
        uiLabelTreasureBuffHP = goTreasureBuff.transform.FindChild("BuffHP/txtLabel").GetComponent<UILabel>();
        uiLabelTreasureBuffATT = goTreasureBuff.transform.FindChild("BuffATT/txtLabel").GetComponent<UILabel>();
        uiLabelTreasureBuffDEF = goTreasureBuff.transform.FindChild("BuffDEF/txtLabel").GetComponent<UILabel>();
        uiLabelTreasureCenter = objTreasure.transform.FindChild("Center/name").GetComponent<UILabel>();
        // The tweens sit on the Treasure root and may be absent; UpdateUI checks each one for null
        // before replaying it.
        twAlphaTreasureCenter = objTreasure.GetComponent<TweenAlpha>();
        twPosTreasureCenter = objTreasure.GetComponent<TweenPosition>();
        twScaleTreasureCenter = objTreasure.GetComponent<TweenScale>();

        //世界boss
        goBossBuff = objBoss.transform.FindChild("Buff").gameObject;
        uiLabelBossBuffHP = goBossBuff.transform.FindChild("BuffHP/txtLabel").GetComponent<UILabel>();
        uiLabelBossBuffATT = goBossBuff.transform.FindChild("BuffATT/txtLabel").GetComponent<UILabel>();
        uiLabelBossBuffDEF = goBossBuff.transform.FindChild("BuffDEF/txtLabel").GetComponent<UILabel>();

        //阵营战
        uiLabelMilitrayCenter = objMilitray.transform.FindChild("Center/name").GetComponent<UILabel>();

        //城池攻防战
        txtCityGuardLeftPlayerName  = objCityGurad.transform.FindChild("txtLeftName").GetComponent<UILabel>();
        txtCityGuardLeftPlayerForce = objCityGurad.transform.FindChild("txtLeftForce").GetComponent<UILabel>();
        txtCityGuardRightPlayerName = objCityGurad.transform.FindChild("txtRightName").GetComponent<UILabel>();
        txtCityGuardRightPlayerForce = objCityGurad.transform.FindChild("txtRightForce").GetComponent<UILabel>();
        lblCityGuardLeftTime        = objCityGurad.transform.FindChild("LeftTime").GetComponent<UILabel>();

        // Paired with UnRegist in OnDestroy, so the dispatcher stops calling back once the panel
        // is gone.
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }

    /// <summary>
    /// Event callback that rebuilds the whole strip each time fight data is reported ready; its
    /// arguments are ignored.
    /// </summary>
    object OnFighDataInitComplete(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    /// <summary>
    /// 1. 更新隐藏
    /// </summary>
    private void UpdateUI()
    {
        //竞技场条
        objArena.SetActive(false);
        //追击条
        objPursuit.SetActive(false);
        // 模式
        objNMRQ.SetActive(false);
        //秘境buff
        objTreasure.SetActive(false);
        // 世界boss
        objBoss.SetActive(false);
        // 阵营战
        objMilitray.SetActive(false);
        // 城池攻防战
        objCityGurad.SetActive(false);

        // Everything was hidden above, so a type with no case here leaves no mode widget showing,
        // just like the first group of cases.
        Int32 nDuplicateType = CData.fight.GetDuplicateType();
        switch (nDuplicateType)
        {
            // These types have no top-strip widget; they only break, which leaves the strip empty
            // unless the pursuit check below applies.
            case EDuplicateType.DUPLICATE_TYPE_START:
            case EDuplicateType.DUPLICATE_TYPE_LUCK:
            case EDuplicateType.DUPLICATE_TYPE_TISHENSHOU:
            case EDuplicateType.DUPLICATE_TYPE_STORETOWER: // 试炼之地
            case EDuplicateType.DUPLICATE_TYPE_VIP:
            case EDuplicateType.DUPLICATE_TYPE_BAIGUIYEXING:
            case EDuplicateType.DUPLICATE_TYPE_TIANJIANTA:
                {
                    break;
                }
            case EDuplicateType.DUPLICATE_TYPE_CHALLENGE:  //挑战
            case EDuplicateType.DUPLICATE_TYPE_PVP:        //1V1 PVP
            case EDuplicateType.DUPLICATE_TYPE_RANKINGLIST:    //排行榜
            case EDuplicateType.DUPLICATE_TYPE_CITYPVP:
            case EDuplicateType.DUPLICATE_TYPE_CITYPVP_ATTACK:
            case EDuplicateType.DUPLICATE_TYPE_CITYPVP_DEFEND:
                {
                    // Converted to whole seconds for UpdateArena, e.g. 90500 gives 90 because
                    // integer division drops the remainder.
                    nArenaTimeLimit = CConfig.Config.GetArenaLimitTime() / 1000;

                    objArena.SetActive(true);
                    txtLeftPlayerName.text = CData.fight.GetAttackPlayerName();
                    // The {0:d} format prints the power as a plain integer with no group
                    // separators.
                    txtLeftPlayerForce.text = string.Format("{0:d}", CData.fight.GetAttackPlayerPower());
                    txtRightPlayerName.text = CData.fight.GetDefendPlayerName();
                    txtRightPlayerForce.text = string.Format("{0:d}", CData.fight.GetDefendPlayerPower());
                    break;
                }
            case EDuplicateType.DUPLICATE_TYPE_NMRQ:           //怒目瑞佉模式
                {
                    objNMRQ.SetActive(true);
                    // The bar starts empty; UpdateNMRQ then sets it from the current step.
                    uiSliderNMRQ.value = 0;
                    uiSpriteNMRQWarning.gameObject.SetActive(true);
                    uiSpriteNMRQWaitTime.gameObject.SetActive(true);

                    // The countdown target and the Invoke use the same delay, so the sprite
                    // reaches 0 as NMRQDone fires.
                    fNMRQTimeDone = Time.time + DFEAULT_NMRQ_WARNING;
                    Invoke("NMRQDone", DFEAULT_NMRQ_WARNING);

                    //标记ui
                    foreach (GameObject goItem in lstNMRQPoint)
                    {
                        // Skips entries whose objects are already destroyed, since a destroyed
                        // Unity object compares equal to null.
                        if (null != goItem)
                        {
                            Destroy(goItem);
                        }
                    }
                    lstNMRQPoint.Clear();
                    
                    Int32 nMaxStep = CFightStage.singleton.maxStep;
                    // With zero steps no markers are built, which also keeps the position formula
                    // from dividing by zero.
                    if (nMaxStep >= 1)
                    {
                        for (Int32 nIndex = 0; nIndex < nMaxStep; ++nIndex)
                        {
                            // Each marker sits at the right end of its step's segment: width 300
                            // with 3 steps gives x = 100, 200 and 300. Multiplying before dividing
                            // keeps integer precision.
                            Int32 nItemXPos = nNMRQWidth * (nIndex + 1) / nMaxStep;

                            // AddChild clones the hidden template under the foreground, so each
                            // clone stays inactive until the next line turns it on.
                            GameObject goItem = NGUITools.AddChild(uiSpriteNMRQForeground.gameObject, uiSpriteNMRQPointSrc.gameObject);
                            goItem.SetActive(true);
                            UILabel uiLabelItem = goItem.GetComponentInChildren<UILabel>();
                            // Marker labels are 1-based, so the first marker reads 1.
                            uiLabelItem.text = string.Format("{0:d}", nIndex + 1);
                            // Only x changes; y and z are copied from the template so the markers
                            // line up with it.
                            goItem.transform.localPosition = new Vector3(nItemXPos, 
                                                                         uiSpriteNMRQPointSrc.transform.localPosition.y, 
                                                                         uiSpriteNMRQPointSrc.transform.localPosition.z);

                            lstNMRQPoint.Add(goItem);
                        }
                    }

                    // The progress slider is shown for this mode, with the step markers
                    // built under its foreground.
                    uiSliderNMRQ.gameObject.SetActive(true);
                    break;
                }

            case EDuplicateType.DUPLICATE_TYPE_TREASURE:       //秘境里迦
                {
                    objTreasure.gameObject.SetActive(true);

                    goTreasureBuff.SetActive(true);
                    // The flag is a bit set: 4 marks HP, 2 attack and 1 defense. With no bits set
                    // the panel is hidden, but the labels below are still filled.
                    if (0 == CData.duplicate.treasureActiveBuyBuff)
                    {
                        goTreasureBuff.SetActive(false);
                    }
                    if ((CData.duplicate.treasureActiveBuyBuff & 4) > 0)
                    {   //血
                        // The config value is divided by 10 with integer division, e.g. 150 shows
                        // 15; if the bit is unset, the label shows 0 instead.
                        uiLabelTreasureBuffHP.text = CConfig.CString.FormatStr("fightTreasureBuffHP",
                                                                               CConfig.Config.treasureActiveBuffHP/10);
                    }
                    else
                    {
                        uiLabelTreasureBuffHP.text = CConfig.CString.FormatStr("fightTreasureBuffHP",
                                                                               0);
                    }
                    if ((CData.duplicate.treasureActiveBuyBuff & 2) > 0)
                    {   //攻击
                        uiLabelTreasureBuffATT.text = CConfig.CString.FormatStr("fightTreasureBuffAtk",
                                                                               CConfig.Config.treasureActiveBuffATT / 10);
                    }
                    else
                    {
                        uiLabelTreasureBuffATT.text = CConfig.CString.FormatStr("fightTreasureBuffAtk",
                                                                               0);
                    }
                    if ((CData.duplicate.treasureActiveBuyBuff & 1) > 0)
                    {   //防御
                        uiLabelTreasureBuffDEF.text = CConfig.CString.FormatStr("fightTreasureBuffDef",
                                                                               CConfig.Config.treasureActiveBuffDEF / 10);
                    }
                    else
                    {
                        uiLabelTreasureBuffDEF.text = CConfig.CString.FormatStr("fightTreasureBuffDef",
                                                                               0);
                    }
                    // The center title is looked up by the active step ID; when no config matches,
                    // the label keeps its previous text.
                    CDuplicateTypeUnitConfig cfgDupType = CConfig.DuplicateType.
                        GetDuplicateTypeByID(CData.duplicate.treasureActiveDuplicateStep);
                    if (null != cfgDupType)
                    {
                        uiLabelTreasureCenter.text = cfgDupType.strName;
                    }
                    if (null != twAlphaTreasureCenter)
                    {
                        // Resetting before PlayForward makes the intro tween replay from its start
                        // on every setup, not just the first.
                        twAlphaTreasureCenter.ResetToBeginning();
                        twAlphaTreasureCenter.PlayForward();
                    }
                    if (null != twPosTreasureCenter)
                    {
                        twPosTreasureCenter.ResetToBeginning();
                        twPosTreasureCenter.PlayForward();
                    }
                    if (null != twScaleTreasureCenter)
                    {
                        twScaleTreasureCenter.ResetToBeginning();
                        twScaleTreasureCenter.PlayForward();
                    }

                    break;
                }

            case EDuplicateType.DUPLICATE_TYPE_BOSS:           //世界Boss
                {
                    objBoss.gameObject.SetActive(true);

                    goBossBuff.SetActive(true);

                    Int32 nAddBaoJi = 0;
                    Int32 nAddAttr = 0;
                    Int32 nAddSpeed = 0;
                    Boolean bBaoJi = false;
                    Boolean bAttr = false;
                    Boolean bSpeed = false;
                    // Both calls fill the ref locals: the config supplies the bonus amounts, and
                    // the duplicate data says which of the three were bought.
                    CConfig.Config.GetRoleBossAddAttr(ref nAddBaoJi, ref nAddAttr, ref nAddSpeed);
                    CData.duplicate.GetRoleBossBuffBuyStatus(ref bBaoJi, ref bAttr, ref bSpeed);

                    if (!bBaoJi && !bAttr && !bSpeed) // 三个都没买的情况，不显示
                    {
                        goBossBuff.SetActive(false);
                    }

                    if (bBaoJi)
                    {   //暴击
                        // The labels named HP, ATT and DEF are reused here for crit, attack and
                        // attack speed, in that order; an unbought buff shows 0.
                        uiLabelBossBuffHP.text = CConfig.CString.FormatStr("fightBossBuffBaoJi",
                                                                               nAddBaoJi);
                    }
                    else
                    {
                        uiLabelBossBuffHP.text = CConfig.CString.FormatStr("fightBossBuffBaoJi",
                                                                               0);
                    }
                    if (bAttr)
                    {   //攻击
                        uiLabelBossBuffATT.text = CConfig.CString.FormatStr("fightBossBuffAtk",
                                                                               nAddAttr);
                    }
                    else
                    {
                        uiLabelBossBuffATT.text = CConfig.CString.FormatStr("fightBossBuffAtk",
                                                                               0);
                    }
                    if (bSpeed)
                    {   //攻击速度
                        uiLabelBossBuffDEF.text = CConfig.CString.FormatStr("fightBossBuffAtkSpeed",
                                                                               nAddSpeed);
                    }
                    else
                    {
                        uiLabelBossBuffDEF.text = CConfig.CString.FormatStr("fightBossBuffAtkSpeed",
                                                                               0);
                    }
                    break;
                }
            case EDuplicateType.DUPLICATE_TYPE_MILITARY:       //阵营战
                {
                    objMilitray.gameObject.SetActive(true);
                    // The title comes from the fight's duplicate ID, unlike the treasure case,
                    // which uses the active step ID.
                    CDuplicateTypeUnitConfig cfgDupType = CConfig.DuplicateType.
                        GetDuplicateTypeByID(CData.fight.GetDuplicateID());
                    if (null != cfgDupType)
                    {
                        uiLabelMilitrayCenter.text = cfgDupType.strName;
                    }
                    break;
                }

            case EDuplicateType.DUPLICATE_TYPE_CITYGUARD:    //城池攻防战
                {
                    // Same conversion as the arena limit: the config value divided by 1000, giving
                    // whole seconds.
                    nCityGuardTimeLimit = CConfig.Config.GetCityGuardLimitTime() / 1000;

                    objCityGurad.SetActive(true);
                    txtCityGuardLeftPlayerName.text = CData.fight.GetAttackPlayerName();
                    txtCityGuardLeftPlayerForce.text = string.Format("{0:d}", CData.fight.GetAttackPlayerPower());
                    txtCityGuardRightPlayerName.text = CData.fight.GetDefendPlayerName();
                    txtCityGuardRightPlayerForce.text = string.Format("{0:d}", CData.fight.GetDefendPlayerPower());
                    break;
                }
        }

        //追击战
        if (EPvPBattleType.PVP_BATTLE_TYPE_PURSUIT == CData.fight.GetDuplicateBattleType())
        {
            // Pursuit is chosen by battle type, not duplicate type, so it can show alongside
            // whichever mode widget the switch enabled.
            objPursuit.SetActive(true);
            // Clearing the latch and the timer lets the warning fire again for the new fight.
            bPursuitWarning = false;
            timerPursuitWarning.Clear();
            CDuplicateRoleAbilityUnitConfig cfg = CData.fight.GetRoleAbilityCfg();
            if (null != cfg)
            {
                uiLabelPursuitTip.text = cfg.strTips;
            }
        }

        // Refreshes each active widget right away, so values appear now instead of after the
        // Update throttle interval.
        if (objPursuit.activeSelf)
        {
            UpdatePursuit();
        }

        if (objNMRQ.activeSelf)
        {
            UpdateNMRQ();
        }

        if (objArena.activeSelf)
        {
            UpdateArena();
        }

        if (objCityGurad.activeSelf)
        {
            UpdateCityGurad();
        }
    }

    /// <summary>
    /// 更新追击战
    /// </summary>
    private void UpdatePursuit()
    {
        //1.保镖
        CFightRole other = CFightStage.singleton.GetPursuitRole();
        // Without the pursued role or the controlled role there is nothing to measure, so the bar
        // keeps its last values.
        if (null == other)
        {
            return;
        }

        //2.自己
        CFightRole self = CFightRole.controlRole;
        if (null == self)
        {
            return;
        }

        //3.总长度
        Single fAllDistance = Vector3.Distance(other.rolePursuitEscortEndPos, other.rolePursuitEscortStartPos);
        //自己的距离
        Single fSelfDistance = Vector3.Distance(self.transform.position, other.rolePursuitEscortEndPos);
        //保镖的距离
        Single fOtherDistance = Vector3.Distance(other.transform.position, other.rolePursuitEscortEndPos);

        //计算我方
        Single fSefSchedule = Mathf.Clamp01( (fAllDistance-fSelfDistance) / fAllDistance );
        //计算敌方
        Single fOtherSchedule = Mathf.Clamp01( (fAllDistance - fOtherDistance) / fAllDistance );
        
        //设置条的值
        uiSliderPursuit.value = fOtherSchedule;

        // A schedule is the share of the route already covered, measured from the remaining
        // distance to the end: a route of 100 with 30 left gives (100 - 30) / 100 = 0.7. Clamp01
        // keeps roles behind the start or past the end within 0 to 1. A marker's x is the width
        // times that share, e.g. 400 * 0.7 = 280.
        uiSpritePursuitSelf.transform.localPosition = new Vector3(Mathf.RoundToInt(nPursuitWidth * fSefSchedule),
                                                                  uiSpritePursuitSelf.transform.localPosition.y,
                                                                  0);
        uiSpritePursuitEnemy.transform.localPosition = new Vector3(Mathf.RoundToInt(nPursuitWidth * fOtherSchedule),
                                                                  uiSpritePursuitEnemy.transform.localPosition.y,
                                                                  0);

        // Only the enemy schedule triggers the warning, and only once per setup: at 0.7 or more,
        // the sprite shows and the timer starts.
        if (!bPursuitWarning && fOtherSchedule >= DFEAULT_PURSUIT_WARNING)
        { //	警示
            uiSpritePursuitWarning.gameObject.SetActive(true);
            timerPursuitWarning.Startup(DFEAULT_PURSUIT_WARNING_TIMES);
            bPursuitWarning = true;
        }
        // Checked on every refresh; once the timer reports over, the sprite hides, and the latch
        // stops it from showing again.
        if (timerPursuitWarning.TimeOver())
        {//警示隐藏
            uiSpritePursuitWarning.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 更新怒目瑞佉模式
    /// </summary>
    private void UpdateNMRQ()
    {
        Int32 nCurStep = CFightStage.singleton.currentStep;        //当前波
        Int32 nMaxStep = CFightStage.singleton.maxStep;         //最大波

        // The step is clamped to the range 1 to nMaxStep. If nMaxStep is below 1 the second clamp
        // wins, and the slider stays at 0 because of the guard below.
        nCurStep = nCurStep < 1 ? 1 : nCurStep;
        nCurStep = nCurStep > nMaxStep ? nMaxStep : nCurStep;

        float fSlider = 0;
        if (nMaxStep >= 1)
        {
            // For example, step 2 of 4 gives 0.5, and the bar reaches 1 on the last step.
            fSlider = (nCurStep * 1.0f) / nMaxStep;
        }
        //1.slider
        uiSliderNMRQ.value = fSlider;

        //2.warning
        Single fTimeLeft = fNMRQTimeDone - Time.time;
        if (fTimeLeft < 0.0f)
        {
            fTimeLeft = 0.0f;
        }
        // Rounded to the nearest second, so 2.6 s left shows 3; the value stays at 0 once the
        // target time has passed.
        Int32 nTimeLeft = Mathf.RoundToInt(fTimeLeft);

        // The sprite name is built from the seconds left, e.g. "an3", so the atlas needs one
        // sprite for each value from 0 up to the rounded delay.
        uiSpriteNMRQWaitTime.spriteName = "an" + nTimeLeft;
    }
    /// <summary>
    /// Runs through Invoke DFEAULT_NMRQ_WARNING seconds after setup: it starts the fight, then
    /// hides the cover and the countdown.
    /// </summary>
    private void NMRQDone()
    {
        CFightStage.singleton.StartFight();
        uiSpriteNMRQWarning.gameObject.SetActive(false);
        uiSpriteNMRQWaitTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新竞技场
    /// </summary>
    private void UpdateArena()
    {
        // fightTime is clamped at 0 and rounded up before it is subtracted from the limit, e.g. a
        // limit of 90 and 12.3 s gives 90 - 13 = 77, shown as 01:17.
        Single fightTime = CFightStage.singleton.fightTime;
        Single fTimeLeft = fightTime;
        if (fTimeLeft < 0.0f)
        {
            fTimeLeft = 0.0f;
        }
        Int32 nTimeLeft = Mathf.CeilToInt(fTimeLeft);
        nTimeLeft = nArenaTimeLimit - nTimeLeft;
        // Past the limit the clock holds at 00:00 instead of going negative.
        if (nTimeLeft < 0)
        {
            nTimeLeft = 0;
        }
        lblArenaLeftTime.text = string.Format("{0:d2}:{1:d2}", nTimeLeft / 60, nTimeLeft % 60);
    }

    /// <summary>
    /// 更新城池攻防战
    /// </summary>
    private void UpdateCityGurad()
    {
        // Same clock logic as UpdateArena, using the city-guard limit and label.
        Single fightTime = CFightStage.singleton.fightTime;
        Single fTimeLeft = fightTime;
        if (fTimeLeft < 0.0f)
        {
            fTimeLeft = 0.0f;
        }
        Int32 nTimeLeft = Mathf.CeilToInt(fTimeLeft);
        nTimeLeft = nCityGuardTimeLimit - nTimeLeft;
        if (nTimeLeft < 0)
        {
            nTimeLeft = 0;
        }
        lblCityGuardLeftTime.text = string.Format("{0:d2}:{1:d2}", nTimeLeft / 60, nTimeLeft % 60);
    }

    private void Update()
    {
        // Throttles all widget refreshes to the CStageDefine interval; the per-widget checks match
        // those at the end of UpdateUI.
        if (Time.time - lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            lastUpdateTime = Time.time;

            if (objPursuit.activeSelf)
            {
                UpdatePursuit();
            }

            if (objNMRQ.activeSelf)
            {
                UpdateNMRQ();
            }

            if (objArena.activeSelf)
            {
                UpdateArena();
            }

            if (objCityGurad.activeSelf)
            {
                UpdateCityGurad();
            }
        }
    }
}
