/*
 * Holds the state of one battle as a singleton: it parses battle-info lines of the form
 * "#code,field,field,..." into role records, keeps a submit record per role that gathers damage
 * and end stats, and hands filtered role lists to the fight code. InitFightData empties the lists
 * and loads the duplicate-type settings, and AppendSingleBattleInfo dispatches each line by its
 * leading code. A START_CODE line sums side power, sets suppression ratios and intitate order,
 * then loads the fight scene, so role lines must come before it. At the end, SendBattleCheckMsg
 * sends cast records, a replay dump and the submit summary. SetFightReplayStart feeds that dump
 * back through the same parser, and the DUPLICATE_ID_CODE line turns on replay mode, which blocks
 * the action, time, check and dump sends.
 */
using Network;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
public class CFightData : Singleton<CFightData>
{
    public const int ACTION_TYPE_ATTACK = 1;
    public const int ACTION_TYPE_SKILL = 2;
    public const int ACTION_TYPE_STATUS = 3;
    public const int ACTION_TYPE_REBOUND = 4;
    public const int ACTION_TYPE_VAMPIRE = 5;
    public const int ACTION_TYPE_SHIELD_BROKEN = 6;
    public const int ACTION_TYPE_ACTION = 7;
    public const int ACTION_TYPE_OFF_FIGHT = 8;
    public const int ACTION_TYPE_RELIVE = 9;
    public const int ACTION_TYPE_SURVIVAL_TIME = 10;
    public const int ACTION_TYPE_CALL_ROLE_DEAD = 11;
    public const int ACTION_TYPE_ADD_STATUS = 12;
    public const int ACTION_TYPE_DEL_STATUS = 13;
    /// <summary>
    /// Leading codes of battle-info lines, read by AppendSingleBattleInfo and written by
    /// SendBattleAllReplayMsg; FRONT_SELF_CODE and FRONT_ENEMY_CODE also double as the roleFront
    /// values of the two sides.
    /// </summary>
    public const int SEND_END_CODE = 0;
    public const int FRONT_SELF_CODE = 1;
    public const int FRONT_ENEMY_CODE = 2;
    public const int CALL_CODE = 3;
    public const int START_CODE = 9;
    public const int ATTACK_WIN_CODE = 96;//攻击方胜利
    public const int RANDOM_CODE = 97;
    public const int DEAD_CODE = 98;
    public const int DUPLICATE_ID_CODE = 99;
    /// <summary>
    /// Values of a role's createType that the role queries filter on: SELF and NORMAL roles are
    /// returned as fighters, EVENT_ACTION roles by GetEventRole and TRAP_ACTION roles by
    /// GetTrapRole.
    /// </summary>
    public const int CREATE_TYPE_SELF = 0;
    public const int CREATE_TYPE_NORMAL = 1;
    public const int CREATE_TYPE_EVENT_ACTION = 2;
    public const int CREATE_TYPE_TRAP_ACTION = 3;
    /// <summary>
    /// Selectors for GetFightRoleRandomList; each value picks one of the bool lists held by a
    /// role's CFightRoleRandomUnitData.
    /// </summary>
    public const int RANDOM_TYPE_ATTACK = 1;       //攻击
    public const int RANDOM_TYPE_SKILL_ATTACK = 2; //技能攻击
    public const int RANDOM_TYPE_HIT_DODGE = 3;    //命中闪避
    public const int RANDOM_TYPE_STATUS = 4;       //状态
    public const int RANDOM_TYPE_ATTENDANT_HIT_STATUS = 5;       //从魂看破
    public const int RANDOM_TYPE_ATTENDANT_UNDERATTACK_STATUS = 6;  //从魂破空
    public const int RANDOM_TYPE_AMBIT_SKILL = 7;//斗志专用
    public const int DEAD_SELF_FLAG_NORMAL = 0;//正常死亡
    public const int DEAD_SELF_FLAG_ONE = 1;
    public const int DEAD_SELF_FLAG_TWO = 2;
    public const int DEAD_SELF_FLAG_THREE = 3;
    public const int DEAD_SELF_FLAG_ALL = 4;
    /// <summary>
    /// Per-step results stored by SetBudokaiSeflStepWin and sent as bytes in the check message;
    /// SELF_STEP_NULL is the value InitFightData resets them to.
    /// </summary>
    public const int SELF_STEP_NULL = 0;
    public const int SELF_STEP_WIN = 1;//step胜利
    public const int SELF_STEP_LOSE = 2;//step失败
    public const int DEAD_MONSTER_FLAG_NORMAL = 0;
    /// <summary>
    /// Neutral suppression values: InitFightData restores the four suppression fields to these, and
    /// they stay in force when suppression is off or either power is zero.
    /// </summary>
    public const float NORMAL_SUPPRESS_RATIO = 1f;
    public const float NORMAL_SUPPRESS_STATUS_RESIST = 1f;
    private int m_duplicateID;
    private int m_battleID;
    private int m_sceneID;
    private CDuplicateRoleAbilityUnitConfig m_roleAbilityCfg;
    private CBattleWinUnitConfig m_checkWinCfg;
    private CBattleLoseUnitConfig m_checkLoseCfg;
    private long m_attackPlayerID;
    private string m_attackPlayerName = string.Empty;
    private int m_attackPlayerPower;
    private int m_attackPlayerLookface;
    private long m_defendPlayerID;
    private string m_defendPlayerName = string.Empty;
    private int m_defendPlayerPower;
    private int m_defendPlayerLookface;
    private int m_duplicateType;
    private int m_duplicateBattleType;
    private string m_duplicateBattleMusic = string.Empty;
    /// <summary>
    /// Starts at 1 and is overwritten from the duplicate config by InitFightData.
    /// </summary>
    private int m_duplicateCameraFollowRole = 1;
    private int m_nDuplicateBuff;
    private int m_duplicatePower;
    private int m_duplicateSelfRoleOpenShow;
    /// <summary>
    /// Seconds, converted from the config's millisecond value; 0 when the config has no boss limit
    /// trigger.
    /// </summary>
    private float m_duplicateBossAngerTime;
    private bool m_useLifeRecovery;
    private bool m_outFightEnemyFullLife;
    /// <summary>
    /// Suppression mode from config: 0 turns suppression off, 2 compares the two sides' summed
    /// powers, and any other value compares self power with the duplicate's required power.
    /// </summary>
    private int m_powerDamageSuppress;
    /// <summary>
    /// Damage ratio and status-resist multipliers for each side, set by SetPowerDamageSuppress from
    /// config thousandths and read through the GetFightPowerFrontSuppress methods.
    /// </summary>
    private float m_fightPowerSelfSuppressRatio = 1f;
    private float m_fightPowerEnemySuppressRatio = 1f;
    private float m_fightPowerSelfSuppressStatusResist = 1f;
    private float m_fightPowerEnemySuppressStatusResist = 1f;
    private bool m_startUIEffect;
    private bool m_controlRoleFlag;
    private bool m_logFlag;
    private bool m_intitateFlag;
    private int m_duplicateDeadSelfFlag;
    private int m_duplicateDeadMonsterFlag;
    /// <summary>
    /// Results for steps 1 to 3, set through SetBudokaiSeflStepWin and sent as bytes in every check
    /// message batch.
    /// </summary>
    private int m_budokaiSelfStepWin1;
    private int m_budokaiSelfStepWin2;
    private int m_budokaiSelfStepWin3;
    private bool m_isFightReplay;
    private int m_replaySelfWin;
    /// <summary>
    /// Role IDs in the order they died in the recorded battle, loaded from a DEAD_CODE line;
    /// m_fightReplayDeadIndex marks the next death the replay expects.
    /// </summary>
    private List<long> m_fightReplayDeadList = new List<long>();
    private int m_fightReplayDeadIndex;
    /// <summary>
    /// Nonzero enables the action and time-check messages; it comes from InitFightData's btFlag
    /// argument.
    /// </summary>
    private int m_btFlag;
    /// <summary>
    /// Nonzero enables the throttled time messages; set from the config's over-time flag.
    /// </summary>
    private int m_timeFlag;
    /// <summary>
    /// Time.time of the last time message sent, used to throttle AppendFightRoleTimeData.
    /// </summary>
    private float m_lastFightRoleTime;
    private bool m_haveSendBattleCheckMsg;
    /// <summary>
    /// Every parsed role, including called roles and attendants; the role queries scan this list in
    /// insertion order.
    /// </summary>
    private List<CFightRoleUnitData> m_roleList = new List<CFightRoleUnitData>();
    private List<CFightRoleRandomUnitData> m_roleRandomList = new List<CFightRoleRandomUnitData>();
    /// <summary>
    /// One record per parsed role, filled from the role line and updated during the fight with
    /// damage, end stats and random data; it feeds the check message and the replay dump.
    /// </summary>
    private List<CFightSubmitUnitData> m_submitList = new List<CFightSubmitUnitData>();
    /// <summary>
    /// Damage and cast records in time order, sent in batches by SendBattleTimeCheckMsg.
    /// </summary>
    private List<CFightRoleCastSkillUnitData> m_castSkillList = new List<CFightRoleCastSkillUnitData>();
    /// <summary>
    /// IDs of roles that died in this fight, in death order; written into the DEAD_CODE line of the
    /// replay dump.
    /// </summary>
    private List<long> m_deadList = new List<long>();
    /// <summary>
    /// Raw battle-info lines as received, so SendBattleAllReplayMsg can send them back for replay.
    /// </summary>
    private List<string> m_fightInfoList = new List<string>();
    /// <summary>
    /// Server IDs of enemy monsters whose config sets nClearFlag; the fight cannot count as cleared
    /// while any remain, judged by HaveMustKillMonster.
    /// </summary>
    private List<long> m_mustKillRoleList = new List<long>();
    private List<NetMsgBase> m_fightDetailMsgList = new List<NetMsgBase>();
    private List<CWheelWarFightStepRecordUnit> m_wheelWarFightStepRecordList = new List<CWheelWarFightStepRecordUnit>();

    /// <summary>
    /// Sums power for each side over top-level roles only (ownerRoleID 0), so attendants add
    /// nothing. Example: self roles with power 1200 and 800 plus an attendant with 300 give an
    /// attack power of 2000. Roles whose front is neither side are skipped.
    /// </summary>
    private void SetFightPower()
    {
        m_attackPlayerPower = 0;
        m_defendPlayerPower = 0;
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if (m_roleList[i].ownerRoleID == 0)
            {
                if (m_roleList[i].roleFront == FRONT_SELF_CODE)
                {
                    m_attackPlayerPower = m_attackPlayerPower + m_roleList[i].power;
                }
                else if (m_roleList[i].roleFront == FRONT_ENEMY_CODE)
                {
                    m_defendPlayerPower = m_defendPlayerPower + m_roleList[i].power;
                }
            }
        }
    }

    /// <summary>
    /// Runs on the START_CODE line right after SetFightPower and reads the powers back through the
    /// CData.fight getters. The lookup key is the power ratio in thousandths: with self 3000 and
    /// enemy 2000, the self key is (int)(1.5*1000)=1500 and the enemy key is
    /// (int)(0.666...*1000)=666. In modes other than 2 the enemy side uses the duplicate's required
    /// power and looks up tables 2 and 3. A missing table entry leaves that side's values
    /// unchanged.
    /// </summary>
    private void SetPowerDamageSuppress()
    {
        if (m_powerDamageSuppress != 0)
        {
            int baseFront = 0;
            int targetFront = 0;
            int selfPower = CData.fight.GetAttackPlayerPower();
            int enemyPower = CData.fight.GetDefendPlayerPower();
            if (m_powerDamageSuppress == 2)
            {
                baseFront = 1;
                targetFront = 1;
            }
            else
            {
                enemyPower = m_duplicatePower;
                baseFront = 2;
                targetFront = 3;
            }
            // A zero power on either side would divide by zero in the ratio, so suppression is
            // skipped and the values reset by InitFightData stay.
            if (selfPower != 0 && enemyPower != 0)
            {
                var selfData = CConfig.ForceSuppress.GetForceSuppressData(baseFront, (int)((selfPower * 1f / enemyPower) * 1000.0f));
                var enemyData = CConfig.ForceSuppress.GetForceSuppressData(targetFront, (int)((enemyPower * 1f / selfPower) * 1000.0f));
                if (selfData != null)
                {
                    // Config values are thousandths: an nParam of 1100 becomes a 1.1 damage ratio.
                    m_fightPowerSelfSuppressRatio = selfData.nParam * 0.001f;
                    m_fightPowerSelfSuppressStatusResist = selfData.nSingleStateResist * 0.001f;
                }
                if (enemyData != null)
                {
                    m_fightPowerEnemySuppressRatio = enemyData.nParam * 0.001f;
                    m_fightPowerEnemySuppressStatusResist = enemyData.nSingleStateResist * 0.001f;
                }
            }
        }
    }

    /// <summary>
    /// Ranks roles by intitate, highest first, and writes a 1-based intitateIndex back onto each
    /// matching role. Example: intitates 50, 80 and 60 give the 80 role index 1, the 60 role index
    /// 2 and the 50 role index 3. For equal intitate values the order is whatever List.Sort leaves,
    /// and that sort is unstable.
    /// </summary>
    private void SetIntitate()
    {
        if (m_intitateFlag)
        {
            int i = 0;
            int j = 0;
            List<CFightIntitateSortUnitData> list = new List<CFightIntitateSortUnitData>();
            for (i = 0; i < m_roleList.Count; i++)
            {
                CFightIntitateSortUnitData unitData = new CFightIntitateSortUnitData();
                unitData.roleID = m_roleList[i].roleID;
                unitData.intitate = m_roleList[i].intitate;
                list.Add(unitData);
            }
            // The sort works on lightweight copies holding only roleID and intitate, and the index
            // is then written back by roleID lookup.
            list.Sort(new System.Comparison<CFightIntitateSortUnitData>(SortIntitate));
            for (i = 0; i < list.Count; i++)
            {
                for (j = 0; j < m_roleList.Count; j++)
                {
                    if (m_roleList[j].roleID == list[i].roleID)
                    {
                        m_roleList[j].intitateIndex = i + 1;
                        continue;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Comparer for descending intitate: the larger value sorts first and equal values compare as
    /// 0.
    /// </summary>
    private int SortIntitate(CFightIntitateSortUnitData u1, CFightIntitateSortUnitData u2)
    {
        if (u1.intitate > u2.intitate)
        {
            return -1;
        }
        if (u1.intitate < u2.intitate)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Puts roles owned by the local account ahead of the others. Null entries and pairs from the
    /// same group compare as 0, and because List.Sort is unstable the order inside each group is
    /// not kept.
    /// </summary>
    private int SortSelfControlFirst(CFightRoleUnitData t1, CFightRoleUnitData t2)
    {
        if ((t1 != null) && (t2 != null))
        {
            bool self1 = (t1.playerID == CData.playerInfo.nAccountID);
            bool self2 = (t2.playerID == CData.playerInfo.nAccountID);
            if (self1 && !self2)
            {
                return -1;
            }
            else if (!self1 && self2)
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Creates the submit record for a role from its values at parse time; later fight calls update
    /// it through SetFightRoleEnd, AppendSubmitDamage and AppendFightRandomInfo. The step is
    /// narrowed to a byte for the message field.
    /// </summary>
    private void AppendSubmitRoleData(CFightRoleUnitData roleData)
    {
        CFightSubmitUnitData submitData = new CFightSubmitUnitData();
        submitData.playerID = roleData.playerID;
        submitData.roleID = roleData.roleID;
        submitData.life = roleData.life;
        submitData.step = (byte)roleData.step;
        submitData.maxLife = roleData.maxLife;
        submitData.physicalAttack = roleData.physicalAttack;
        submitData.magicAttack = roleData.magicAttack;
        submitData.physicalDefend = roleData.physicalDefend;
        submitData.magicDefend = roleData.magicDefend;
        submitData.moveSpeed = roleData.moveSpeed;
        submitData.crit = roleData.crit;
        submitData.critDamage = roleData.critDamage;
        submitData.randomData = roleData.randomData;
        m_submitList.Add(submitData);
    }

    /// <summary>
    /// Reads the fixed positional role layout of 65 fields, starting at index; the order here must
    /// match the server's line format. index is passed by value, so the caller's position does not
    /// move. A line with too few fields throws IndexOutOfRangeException, and an empty or
    /// non-numeric field throws from Convert.
    /// </summary>
    private CFightRoleUnitData ParseToRoleData(int front, int index, string[] strSubArr)
    {
        CFightRoleUnitData roleData = new CFightRoleUnitData();
        roleData.roleFront = front;
        roleData.playerID = System.Convert.ToInt64(strSubArr[index++]);
        roleData.playerName = strSubArr[index++];
        roleData.playerLookface = System.Convert.ToInt32(strSubArr[index++]);
        roleData.playerLevel = System.Convert.ToInt32(strSubArr[index++]);
        roleData.power = System.Convert.ToInt32(strSubArr[index++]);
        roleData.roleID = System.Convert.ToInt64(strSubArr[index++]);
        roleData.ownerRoleID = System.Convert.ToInt64(strSubArr[index++]);
        roleData.roleTypeID = System.Convert.ToInt32(strSubArr[index++]);
        roleData.roleSkinID = System.Convert.ToInt32(strSubArr[index++]);
        roleData.star = System.Convert.ToInt32(strSubArr[index++]);
        roleData.rank = System.Convert.ToInt32(strSubArr[index++]);
        roleData.monsterTypeID = System.Convert.ToInt32(strSubArr[index++]);
        roleData.x = System.Convert.ToInt32(strSubArr[index++]);
        roleData.y = System.Convert.ToInt32(strSubArr[index++]);
        roleData.z = System.Convert.ToInt32(strSubArr[index++]);
        roleData.direction = System.Convert.ToInt32(strSubArr[index++]);
        roleData.step = System.Convert.ToInt32(strSubArr[index++]);
        roleData.level = System.Convert.ToInt32(strSubArr[index++]);
        roleData.life = System.Convert.ToInt32(strSubArr[index++]);
        roleData.maxLife = System.Convert.ToInt32(strSubArr[index++]);
        roleData.lifeRecovery = System.Convert.ToInt32(strSubArr[index++]);
        roleData.physicalAttack = System.Convert.ToInt32(strSubArr[index++]);
        roleData.magicAttack = System.Convert.ToInt32(strSubArr[index++]);
        roleData.physicalDefend = System.Convert.ToInt32(strSubArr[index++]);
        roleData.magicDefend = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attackSpeed = System.Convert.ToInt32(strSubArr[index++]);
        roleData.moveSpeed = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attackRange = System.Convert.ToInt32(strSubArr[index++]);
        roleData.visionRange = System.Convert.ToInt32(strSubArr[index++]);
        roleData.pursueRange = System.Convert.ToInt32(strSubArr[index++]);
        roleData.crit = System.Convert.ToInt32(strSubArr[index++]);
        roleData.critDamage = System.Convert.ToInt32(strSubArr[index++]);
        roleData.hit = System.Convert.ToInt32(strSubArr[index++]);
        roleData.dodge = System.Convert.ToInt32(strSubArr[index++]);
        roleData.physicalPenetration = System.Convert.ToInt32(strSubArr[index++]);
        roleData.magicPenetration = System.Convert.ToInt32(strSubArr[index++]);
        roleData.physicalVampire = System.Convert.ToInt32(strSubArr[index++]);
        roleData.magicVampire = System.Convert.ToInt32(strSubArr[index++]);
        roleData.critDamageProtective = System.Convert.ToInt32(strSubArr[index++]);
        roleData.resistPhysicalPenetration = System.Convert.ToInt32(strSubArr[index++]);
        roleData.resistMagicPenetration = System.Convert.ToInt32(strSubArr[index++]);
        roleData.physicalRebound = System.Convert.ToInt32(strSubArr[index++]);
        roleData.magicRebound = System.Convert.ToInt32(strSubArr[index++]);
        roleData.resistCrit = System.Convert.ToInt32(strSubArr[index++]);
        roleData.skillID1 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.skillID2 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.skillID3 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.ambitSkillID1 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.ambitSkillID2 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.ambitSkillID3 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.ambitSkillID4 = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attendantTypeID = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attendantLevel = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attendantStar = System.Convert.ToInt32(strSubArr[index++]);
        roleData.scale = System.Convert.ToInt32(strSubArr[index++]);
        roleData.skillCDAddtion = System.Convert.ToInt32(strSubArr[index++]);
        roleData.bodySize = System.Convert.ToInt32(strSubArr[index++]);
        roleData.intitate = System.Convert.ToInt32(strSubArr[index++]);
        roleData.createType = System.Convert.ToInt32(strSubArr[index++]);
        roleData.markID = System.Convert.ToInt32(strSubArr[index++]);
        roleData.hideInfo = System.Convert.ToInt32(strSubArr[index++]);
        roleData.randomData = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attendantAttackMoveSpeed = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attendantCallBackMoveSpeed = System.Convert.ToInt32(strSubArr[index++]);
        roleData.attendantCallBackRange = System.Convert.ToInt32(strSubArr[index++]);
        return roleData;
    }

    /// <summary>
    /// Resets per-battle lists and flags, then loads the settings of the duplicate type when the
    /// config has that ID. If the config lookup fails, the config-driven fields keep their previous
    /// values. m_fightReplayDeadList is not cleared here; a DEAD_CODE line clears it instead.
    /// </summary>
    public void InitFightData(byte battleType, byte btFlag, int battleID, int duplicateID)
    {
        m_roleList.Clear();
        m_submitList.Clear();
        m_castSkillList.Clear();
        m_deadList.Clear();
        m_roleRandomList.Clear();
        m_fightInfoList.Clear();
        m_mustKillRoleList.Clear();
        m_wheelWarFightStepRecordList.Clear();
        m_fightDetailMsgList.Clear();
        m_attackPlayerID = 0;
        m_defendPlayerID = 0;
        m_fightPowerSelfSuppressRatio = NORMAL_SUPPRESS_RATIO;
        m_fightPowerEnemySuppressRatio = NORMAL_SUPPRESS_RATIO;
        m_fightPowerSelfSuppressStatusResist = NORMAL_SUPPRESS_STATUS_RESIST;
        m_fightPowerEnemySuppressStatusResist = NORMAL_SUPPRESS_STATUS_RESIST;
        m_budokaiSelfStepWin1 = SELF_STEP_NULL;
        m_budokaiSelfStepWin2 = SELF_STEP_NULL;
        m_budokaiSelfStepWin3 = SELF_STEP_NULL;
        // Cleared here, so a DUPLICATE_ID_CODE line has to set replay mode again after this call
        // returns.
        m_isFightReplay = false;
        m_replaySelfWin = 0;
        m_haveSendBattleCheckMsg = false;
        m_btFlag = btFlag;
        m_battleID = battleID;
        m_duplicateID = duplicateID;
        m_roleAbilityCfg = null;
        m_timeFlag = 0;
        m_lastFightRoleTime = 0;
        CDuplicateTypeUnitConfig duplicateTypeData =  CConfig.DuplicateType.GetDuplicateTypeByID(m_duplicateID);
        if (duplicateTypeData != null)
        {
            m_duplicateType = duplicateTypeData.nType;
            m_duplicateBattleType = duplicateTypeData.nBattleType;
            m_duplicatePower = duplicateTypeData.nNeedForce;
            m_useLifeRecovery = (duplicateTypeData.nBloodBottleFlag > 0 ? true : false);
            m_outFightEnemyFullLife = (duplicateTypeData.nOutFightEnemyFullLife > 0 ? true : false);
            m_duplicateBattleMusic = duplicateTypeData.strMusic;
            m_duplicateSelfRoleOpenShow = duplicateTypeData.nOpenShow;
            m_duplicateDeadSelfFlag = duplicateTypeData.nDeadFlagPlayer;
            m_duplicateDeadMonsterFlag = duplicateTypeData.nDeadFlagMonster;
            m_powerDamageSuppress = duplicateTypeData.nNeedForceFlag;
            m_duplicateCameraFollowRole = duplicateTypeData.nCameraFollow;
            m_startUIEffect = (duplicateTypeData.nStartUIEffect > 0 ? true : false);
            m_controlRoleFlag = (duplicateTypeData.nControlFlag > 0 ? true : false);
            m_logFlag = (duplicateTypeData.nLogFlag > 0 ? true : false);
            m_intitateFlag = (duplicateTypeData.nIntitateFlag > 0 ? true : false);
            m_nDuplicateBuff = duplicateTypeData.nDuplicateBuff;
            m_timeFlag = duplicateTypeData.nOverTimeFlag;
            if (duplicateTypeData.nBossLimieTrigger != 0)
            {
                // The config value is in milliseconds: 30000 becomes 30 seconds.
                m_duplicateBossAngerTime = duplicateTypeData.nBossLimiteTime * 0.001f;
            }
            else
            {
                m_duplicateBossAngerTime = 0;
            }
            m_checkWinCfg = CConfig.BattleWin.GetData(duplicateTypeData.nBattleWin);
            m_checkLoseCfg = CConfig.BattleLose.GetData(duplicateTypeData.nBattleLose);
            CMapUnitConfig mapData = CConfig.Map.GetData(duplicateTypeData.nMapID);
            if (mapData != null)
            {
                m_sceneID = mapData.nSceneID;
            }
            // A role ability config is loaded only for a positive ID; otherwise it stays null from
            // the reset above.
            if (duplicateTypeData.nRoleAbility > 0)
            {
                m_roleAbilityCfg = CConfig.DuplicateRoleAbility.GetData(duplicateTypeData.nRoleAbility);
            }
        }
    }

    /// <summary>
    /// Sets up a local tutorial battle with no server exchange: it sets the local account ID to 1
    /// and the level to 0, initializes with the newbie duplicate ID, and then parses the configured
    /// lines as if they had come from the server. The account ID matters because
    /// AppendSingleBattleInfo drops self-front role lines whose player ID equals it in this
    /// duplicate, and it rewrites the player ID of the other self roles to match it.
    /// </summary>
    public void EnterNewbieGuideDuplicateFight()
    {
        CData.playerInfo.nAccountID = 1;
        CData.playerInfo.nLev = 0;
        List<string> list = CConfig.NewbieGuideFight.GetNewbieGuideFightList();
        InitFightData(0, 0, 0, CConfig.Config.newbieGuideDuplicateID);
        foreach (string str in list)
        {
            AppendSingleBattleInfo(str);
        }
    }

    /// <summary>
    /// When the stage setting is enabled and either side summed to zero power, sends the replay
    /// dump marked as a loss. It depends on SetFightPower having run, which happens on the
    /// START_CODE line.
    /// </summary>
    public void CheckFightPowerZero()
    {
        if (CStageDefine.FIGHT_REPORT_CHECK_POWER_ZERO != 0)
        {
            if ((m_attackPlayerPower == 0) || (m_defendPlayerPower == 0))
            {
                SendBattleAllReplayMsg(false);
            }
        }
    }

    /// <summary>
    /// Each line is stored before parsing so the replay dump can resend it, even when the line is
    /// later ignored or dropped. Only the text after the first '#' is parsed: "#99,1001" splits
    /// into "" and "99,1001", and the first comma field picks the branch. Lines without '#' and
    /// unknown codes, such as the "#0," end marker, do nothing beyond being stored.
    /// </summary>
    public void AppendSingleBattleInfo(string info)
    {
        m_fightInfoList.Add(info);
        string[] strArr = info.Split(new char[] { '#' });
        if (strArr.Length > 1)
        {
            string[] strSubArr = strArr[1].Split(new char[] { ',' });
            int index = 0;
            int front = Convert.ToInt32(strSubArr[index++]);
            if (front == DUPLICATE_ID_CODE)
            {
                // Re-initializing clears m_fightInfoList, which also removes the line that was
                // just added, so the dump of a replay does not begin with a stale duplicate line.
                InitFightData((byte)0, (byte)0, 0, Convert.ToInt32(strSubArr[index++]));
                // Must come after InitFightData, because InitFightData resets the flag to false.
                m_isFightReplay = true;
            }
            else if (front == ATTACK_WIN_CODE)
            {
                m_replaySelfWin = Convert.ToInt32(strSubArr[index++]);
            }
            else if (front == DEAD_CODE)
            {
                // A line such as "#98,5,7" loads IDs 5 and 7; the dump of a fight with no deaths
                // is "#98,", whose single empty field is skipped by the length check.
                m_fightReplayDeadList.Clear();
                m_fightReplayDeadIndex = 0;
                for (int j = index; j < strSubArr.Length; j++)
                {
                    if (strSubArr[j].Length > 0)
                    {
                        m_fightReplayDeadList.Add(Convert.ToInt64(strSubArr[j]));
                    }
                }
            }
            else if (front == RANDOM_CODE)
            {
                // Fields after the code are read as roleID, info pairs, so their count must be
                // even; listIndex advances alongside index to stop the loop at the end of the
                // array.
                int listIndex = index;
                while (listIndex < strSubArr.Length)
                {
                    CFightRoleRandomUnitData unitData = new CFightRoleRandomUnitData();
                    unitData.roleID = Convert.ToInt64(strSubArr[index++]);
                    unitData.SetInfo(strSubArr[index++]);
                    listIndex += 2;
                    m_roleRandomList.Add(unitData);
                }
            }
            else if (front == START_CODE)
            {
                // Order matters: SetPowerDamageSuppress reads the powers SetFightPower sums, and
                // the scene loads only after all roles and settings are in place.
                SetFightPower();
                SetPowerDamageSuppress();
                SetIntitate();
                StartFight();
            }
            else if (front == CALL_CODE)
            {
                // Called-role lines have two extra fields, the caller's role ID and skill ID, and
                // then the standard role layout from index 3. The role gets ROLE_FRONT_NONE here
                // instead of a side code.
                long callRoleID = Convert.ToInt64(strSubArr[index++]);
                int callRoleSkillID = Convert.ToInt32(strSubArr[index++]);
                CFightRoleUnitData roleData = ParseToRoleData(CFightRole.ROLE_FRONT_NONE, index, strSubArr);
                roleData.callRoleID = callRoleID;
                roleData.callRoleSkillID = callRoleSkillID;
                m_roleList.Add(roleData);
                AppendSubmitRoleData(roleData);
                // Listeners receive the new role's ID and can fetch its data through GetRoleData.
                EventDispatcher.GameWorld.DispatchEvent("fightDataCallRole", new object[] { roleData.roleID });
            }
            else if (front == FRONT_SELF_CODE || front == FRONT_ENEMY_CODE)
            {
                CFightRoleUnitData roleData = ParseToRoleData(front, index, strSubArr);
                // In the newbie duplicate, a self-front role that already carries the local
                // account ID is dropped before it reaches any list.
                if ((roleData.roleFront == FRONT_SELF_CODE) && (roleData.playerID == CData.playerInfo.nAccountID) && (m_duplicateID == CConfig.Config.newbieGuideDuplicateID))
                {
                    return;
                }
                m_roleList.Add(roleData);
                if (roleData.playerID > 0)
                {
                    if (front == FRONT_SELF_CODE)
                    {
                        // The attacker ID comes from the local account, not from the line, so it
                        // is the local player whenever any self role has a positive player ID.
                        m_attackPlayerID = CData.playerInfo.nAccountID;
                    }
                    else if (front == FRONT_ENEMY_CODE)
                    {
                        // The first enemy role with a player ID fixes the defender; later enemy
                        // roles do not change it.
                        if (m_defendPlayerID == 0)
                            m_defendPlayerID = roleData.playerID;
                    }
                }
                // The last role line with a non-empty name sets the name for its side, and
                // lookfaces work the same way for positive values.
                if (roleData.playerName != string.Empty)
                {
                    if (front == FRONT_SELF_CODE)
                    {
                        m_attackPlayerName = roleData.playerName;
                    }
                    else if (front == FRONT_ENEMY_CODE)
                    {
                        m_defendPlayerName = roleData.playerName;
                    }
                }
                if (roleData.playerLookface > 0)
                {
                    if (front == FRONT_SELF_CODE)
                    {
                        m_attackPlayerLookface = roleData.playerLookface;
                    }
                    else if (front == FRONT_ENEMY_CODE)
                    {
                        m_defendPlayerLookface = roleData.playerLookface;
                    }
                }
                // Enemy monsters whose config sets nClearFlag are tracked until
                // KillMustKillMonster removes them.
                if ((roleData.monsterTypeID > 0) && (front == FRONT_ENEMY_CODE))
                {
                    CMonsterDataUnitConfig monsterData = CConfig.MonsterData.GetMonsterTypeByID(roleData.monsterTypeID);
                    if (monsterData != null)
                    {
                        if (monsterData.nClearFlag != 0)
                        {
                            AppendMustKillMonster(roleData.roleID);
                        }
                    }
                }
                // Runs after the role object is added to m_roleList, so the rewritten player ID
                // shows in the stored role as well as in its submit record.
                if ((m_duplicateID == CConfig.Config.newbieGuideDuplicateID) && (front == FRONT_SELF_CODE))
                {
                    roleData.playerID = CData.playerInfo.nAccountID;
                }
                AppendSubmitRoleData(roleData);
            }
        }
    }

    /// <summary>
    /// Returns the stored object, not a copy, so changes made by the caller affect the battle
    /// state; null when the ID is unknown.
    /// </summary>
    public CFightRoleUnitData GetRoleData(long roleID)
    {
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if (m_roleList[i].roleID == roleID)
            {
                return m_roleList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Living, top-level self roles created as SELF or NORMAL, cloned so the caller cannot change
    /// the stored data. With the flag set, the local player's roles come first.
    /// </summary>
    public List<CFightRoleUnitData> GetSelfRole(bool isSortSelfControlRole = false)
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].roleFront == FRONT_SELF_CODE) && (m_roleList[i].ownerRoleID == 0))
            {
                if (m_roleList[i].createType == CREATE_TYPE_SELF || m_roleList[i].createType == CREATE_TYPE_NORMAL)
                {
                    list.Add(m_roleList[i].Clone());
                }
            }
        }
        if (isSortSelfControlRole)
        {
            list.Sort(new System.Comparison<CFightRoleUnitData>(SortSelfControlFirst));
        }
        return list;
    }

    /// <summary>
    /// Living, top-level roles of the given front and step, filtered by create type the same way as
    /// GetSelfRole and returned as clones.
    /// </summary>
    public List<CFightRoleUnitData> GetBudokaiRole(int roleFront, int step)
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].step == step) && (m_roleList[i].roleFront == roleFront) && (m_roleList[i].ownerRoleID == 0))
            {
                if (m_roleList[i].createType == CREATE_TYPE_SELF || m_roleList[i].createType == CREATE_TYPE_NORMAL)
                {
                    list.Add(m_roleList[i].Clone());
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Same filter as GetBudokaiRole: living, top-level roles of the given front and step, returned
    /// as clones.
    /// </summary>
    public List<CFightRoleUnitData> GetMultipleWheelWarRole(int roleFront, int step)
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].step == step) && (m_roleList[i].roleFront == roleFront) && (m_roleList[i].ownerRoleID == 0))
            {
                if (m_roleList[i].createType == CREATE_TYPE_SELF || m_roleList[i].createType == CREATE_TYPE_NORMAL)
                {
                    list.Add(m_roleList[i].Clone());
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Living, top-level enemy roles created as SELF or NORMAL, returned as clones.
    /// </summary>
    public List<CFightRoleUnitData> GetArenaEnemyRole()
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].roleFront == FRONT_ENEMY_CODE) && (m_roleList[i].ownerRoleID == 0))
            {
                if (m_roleList[i].createType == CREATE_TYPE_SELF || m_roleList[i].createType == CREATE_TYPE_NORMAL)
                {
                    list.Add(m_roleList[i].Clone());
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Unlike GetArenaEnemyRole, this accepts NORMAL creation only, so SELF-created enemy roles are
    /// left out.
    /// </summary>
    public List<CFightRoleUnitData> GetAllEnemyRole()
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].roleFront == FRONT_ENEMY_CODE))
            {
                if (m_roleList[i].createType == CREATE_TYPE_NORMAL && m_roleList[i].ownerRoleID == 0)
                {
                    list.Add(m_roleList[i].Clone());
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Living, top-level NORMAL enemy roles at one step, returned as clones.
    /// </summary>
    public List<CFightRoleUnitData> GetStepEnemyRole(int step)
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].step == step) && (m_roleList[i].roleFront == FRONT_ENEMY_CODE))
            {
                if (m_roleList[i].createType == CREATE_TYPE_NORMAL && m_roleList[i].ownerRoleID == 0)
                {
                    list.Add(m_roleList[i].Clone());
                }
            }
        }
        return list;
    }

    /// <summary>
    /// First living event role with the mark ID, returned as a clone; null when none match.
    /// </summary>
    public CFightRoleUnitData GetEventRole(int markID)
    {
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].createType == CREATE_TYPE_EVENT_ACTION) && (m_roleList[i].markID == markID))
            {
                return m_roleList[i].Clone();
            }
        }
        return null;
    }

    /// <summary>
    /// The list holds the stored role objects themselves, not clones, so changes made by the caller
    /// affect the battle state.
    /// </summary>
    public List<CFightRoleUnitData> GetEventRole()
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].createType == CREATE_TYPE_EVENT_ACTION))
            {
                list.Add(m_roleList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// First living trap role with the mark ID, returned as a clone; null when none match.
    /// </summary>
    public CFightRoleUnitData GetTrapRole(int markID)
    {
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].createType == CREATE_TYPE_TRAP_ACTION) && (m_roleList[i].markID == markID))
            {
                return m_roleList[i].Clone();
            }
        }
        return null;
    }

    /// <summary>
    /// Living roles whose ownerRoleID is the given role, returned as clones. Passing 0 matches
    /// every top-level role instead.
    /// </summary>
    public List<CFightRoleUnitData> GetRoleAttendants(long ownerRoleID)
    {
        List<CFightRoleUnitData> list = new List<CFightRoleUnitData>();
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].ownerRoleID == ownerRoleID))
            {
                list.Add(m_roleList[i].Clone());
            }
        }
        return list;
    }

    /// <summary>
    /// Counts living roles owned by the given role, the same set GetRoleAttendants returns.
    /// </summary>
    public int GetRoleAttendantAmount(long ownerRoleID)
    {
        int count = 0;
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].ownerRoleID == ownerRoleID))
            {
                count = count + 1;
            }
        }
        return count;
    }

    /// <summary>
    /// Index is 1-based over self-front, top-level roles with a positive player ID, in list order:
    /// index 1 returns the first such role. 0, negative values or values past the count return
    /// null. The stored object is returned, not a clone.
    /// </summary>
    public CFightRoleUnitData GetControlIndexRole(int index)
    {
        int nControl = 0;
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].roleFront == FRONT_SELF_CODE) && (m_roleList[i].ownerRoleID == 0) && (m_roleList[i].playerID > 0))
            {
                nControl++;
                if (index == nControl)
                {
                    return m_roleList[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Overwrites the end-of-fight stats of every submit record with this role ID; an unknown ID
    /// changes nothing.
    /// </summary>
    public void SetFightRoleEnd(long roleID, int life, int maxLife, int physicalAttack, int magicAttack, int physicalDefend, int magicDefend, int moveSpeed, int crit, int critDamage)
    {
        int i = 0;
        for (i = 0; i < m_submitList.Count; i++)
        {
            if (m_submitList[i].roleID == roleID)
            {
                m_submitList[i].life = life;
                m_submitList[i].maxLife = maxLife;
                m_submitList[i].physicalAttack = physicalAttack;
                m_submitList[i].magicAttack = magicAttack;
                m_submitList[i].physicalDefend = physicalDefend;
                m_submitList[i].magicDefend = magicDefend;
                m_submitList[i].moveSpeed = moveSpeed;
                m_submitList[i].crit = crit;
                m_submitList[i].critDamage = critDamage;
            }
        }
    }

    /// <summary>
    /// Adds to the running total of damage dealt: 120 and then 80 leave 200 on the record.
    /// </summary>
    public void AppendSubmitDamage(long roleID, int damage)
    {
        for (int i = 0; i < m_submitList.Count; i++)
        {
            if (m_submitList[i].roleID == roleID)
            {
                m_submitList[i].damage = m_submitList[i].damage + damage;
            }
        }
    }

    /// <summary>
    /// Adds to the running total of damage taken, the same way AppendSubmitDamage tracks damage
    /// dealt.
    /// </summary>
    public void AppendSubmitGetDamage(long roleID, int getDamage)
    {
        for (int i = 0; i < m_submitList.Count; i++)
        {
            if (m_submitList[i].roleID == roleID)
            {
                m_submitList[i].getDamage = m_submitList[i].getDamage + getDamage;
            }
        }
    }

    /// <summary>
    /// Returns clones, so changes made by the caller do not reach the records that are submitted.
    /// </summary>
    public List<CFightSubmitUnitData> GetAllSubmit()
    {
        List<CFightSubmitUnitData> list = new List<CFightSubmitUnitData>();
        for (int i = 0; i < m_submitList.Count; i++)
        {
            list.Add(m_submitList[i].Clone());
        }
        return list;
    }

    /// <summary>
    /// No duplicate check is made; an ID added twice must be killed twice before
    /// HaveMustKillMonster turns false.
    /// </summary>
    public void AppendMustKillMonster(long roleServerID)
    {
        m_mustKillRoleList.Add(roleServerID);
    }

    /// <summary>
    /// Removes one occurrence of the ID and stops; an ID that is not in the list changes nothing.
    /// </summary>
    public void KillMustKillMonster(long roleServerID)
    {
        for (int i = 0; i < m_mustKillRoleList.Count; i++)
        {
            if (m_mustKillRoleList[i] == roleServerID)
            {
                m_mustKillRoleList.RemoveAt(i);
                return;
            }
            else
            {
                continue;
            }
        }
    }

    public bool HaveMustKillMonster()
    {
        if (m_mustKillRoleList.Count > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Steps outside 1 to 3 are ignored. The result is expected to be one of the SELF_STEP values.
    /// </summary>
    public void SetBudokaiSeflStepWin(int step, int result)
    {
        if (step == 1)
        {
            m_budokaiSelfStepWin1 = result;
        }
        else if (step == 2)
        {
            m_budokaiSelfStepWin2 = result;
        }
        else if (step == 3)
        {
            m_budokaiSelfStepWin3 = result;
        }
    }

    /// <summary>
    /// Records one wheel-war bout in call order; GetWheelFightStepRecord exposes the list.
    /// </summary>
    public void AppendWheelWarFightStepRecord(int attackRoleTypeID, int defendRoleTypeID, bool win, int attackRoleRank, int defendRoleRank)
    {
        CWheelWarFightStepRecordUnit unitData = new CWheelWarFightStepRecordUnit();
        unitData.attackRoleTypeID = attackRoleTypeID;
        unitData.defendRoleTypeID = defendRoleTypeID;
        unitData.win = win;
        unitData.attackRoleRank = attackRoleRank;
        unitData.defendRoleRank = defendRoleRank;
        m_wheelWarFightStepRecordList.Add(unitData);
    }

    /// <summary>
    /// Returns the live list, not a copy; InitFightData clears it.
    /// </summary>
    public List<CWheelWarFightStepRecordUnit> GetWheelFightStepRecord()
    {
        return m_wheelWarFightStepRecordList;
    }

    /// <summary>
    /// Passes the roll to every submit record of the role; how it is stored depends on
    /// CFightSubmitUnitData.AppendRandom.
    /// </summary>
    public void AppendFightRandomInfo(long roleID, int randomType, int random)
    {
        for (int i = 0; i < m_submitList.Count; i++)
        {
            if (m_submitList[i].roleID == roleID)
            {
                m_submitList[i].AppendRandom(randomType, random);
            }
        }
    }

    /// <summary>
    /// Death order matters: the replay dump writes it out, and CheckFightReplayDeadRole enforces
    /// the same order on playback.
    /// </summary>
    public void AppendFightDeadRole(long roleID)
    {
        m_deadList.Add(roleID);
    }

    /// <summary>
    /// Time is converted from seconds to whole milliseconds by truncation: 1.2345 becomes 1234.
    /// </summary>
    public void AppendFightRoleDamageData(int castType, long roleID, long targetRoleID, int skillID, float time, int damage, int crit)
    {
        CFightRoleCastSkillUnitData unitData = new CFightRoleCastSkillUnitData();
        unitData.type = castType;
        unitData.crit = crit;
        unitData.roleID = roleID;
        unitData.targetRoleID = targetRoleID;
        unitData.skillID = skillID;
        unitData.time = (int)(time * 1000f);
        unitData.damage = damage;
        m_castSkillList.Add(unitData);
    }

    /// <summary>
    /// Sent only in a live battle whose btFlag is nonzero; replays and battles without the flag
    /// send nothing.
    /// </summary>
    public void AppendFightRoleActionData(int actionType, int actionData)
    {
        if (!m_isFightReplay)
        {
            if (m_btFlag != 0)
            {
                CMsgAction msgAction = new CMsgAction();
                msgAction.Create(20, actionType, actionData);
                Singleton<NetworkMgr>.singleton.SendMsg(msgAction);
            }
        }
    }

    /// <summary>
    /// Throttled by Time.time: with an interval of 5, after a send at 12.0 a call at 15.0 is
    /// skipped and a call at 17.0 sends. Because InitFightData resets the last time to 0, the first
    /// call in a battle sends as soon as Time.time has passed the interval.
    /// </summary>
    public void AppendFightRoleTimeData(int time)
    {
        if (!m_isFightReplay)
        {
            if (m_timeFlag != 0)
            {
                if ((Time.time - m_lastFightRoleTime) >= CStageDefine.FIGHT_ROLE_TIME_DATA_INTERVAL)
                {
                    m_lastFightRoleTime = Time.time;
                    CMsgAction msgAction = new CMsgAction();
                    msgAction.Create(22, m_battleID, time);
                    Singleton<NetworkMgr>.singleton.SendMsg(msgAction);
                }
            }
        }
    }

    /// <summary>
    /// Makes replay deaths follow the recorded order. It returns 0 when the role never died in the
    /// record or when another death is due first, 1 when this role is the next one (and moves the
    /// cursor), and -1 when the role is in the record but every recorded death has been used.
    /// Example with record [5,7]: asking for 7 first gives 0, then 5 gives 1, 7 gives 1, and 5
    /// again gives -1.
    /// </summary>
    public int CheckFightReplayDeadRole(long roleID)
    {
        bool haveRole = false;
        for (int i = 0; i < m_fightReplayDeadList.Count; i++)
        {
            if (m_fightReplayDeadList[i] == roleID)
            {
                haveRole = true;
                break;
            }
        }
        if (!haveRole)
        {
            return 0;
        }
        if (m_fightReplayDeadIndex < m_fightReplayDeadList.Count)
        {
            if (roleID == m_fightReplayDeadList[m_fightReplayDeadIndex])
            {
                m_fightReplayDeadIndex++;
                return 1;
            }
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// Lowest step among living enemies; 99999 when there are none.
    /// </summary>
    public int GetMinEnemyStep()
    {
        int step = 99999;
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].roleFront == CFightRoleUnitData.ROLE_FRONT_ENEMY) && (m_roleList[i].step < step))
            {
                step = m_roleList[i].step;
            }
        }
        return step;
    }

    /// <summary>
    /// Highest step among living enemies; 0 when there are none.
    /// </summary>
    public int GetMaxEnemyStep()
    {
        int step = 0;
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].roleFront == CFightRoleUnitData.ROLE_FRONT_ENEMY) && (m_roleList[i].step > step))
            {
                step = m_roleList[i].step;
            }
        }
        return step;
    }

    /// <summary>
    /// True when any living enemy sits at a step later than the one given.
    /// </summary>
    public bool HaveNextStepEnemy(int step)
    {
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if ((m_roleList[i].life > 0) && (m_roleList[i].roleFront == CFightRoleUnitData.ROLE_FRONT_ENEMY) && (m_roleList[i].step > step))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Matches the type family by integer division of the role type ID by 1000: 12034 gives 12.
    /// Dead roles are counted as well.
    /// </summary>
    public bool HaveFrontRoleType(int roleType, int front)
    {
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if (m_roleList[i].roleFront == front && m_roleList[i].roleTypeID / 1000 == roleType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks front and step only, so dead roles count as well.
    /// </summary>
    public bool HaveFrontStepRole(int front, int step)
    {
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if (m_roleList[i].roleFront == front && m_roleList[i].step == step)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Damage dealt from the first submit record of the role; 0 when the role has no record.
    /// </summary>
    public int GetRoleDamage(long roleID)
    {
        for (int i = 0; i < m_submitList.Count; i++)
        {
            if (m_submitList[i].roleID == roleID)
            {
                return m_submitList[i].damage;
            }
        }
        return 0;
    }

    /// <summary>
    /// Damage taken from the first submit record of the role; 0 when the role has no record.
    /// </summary>
    public int GetRoleGetDamage(long roleID)
    {
        for (int i = 0; i < m_submitList.Count; i++)
        {
            if (m_submitList[i].roleID == roleID)
            {
                return m_submitList[i].getDamage;
            }
        }
        return 0;
    }

    public int GetDuplicateID()
    {
        return m_duplicateID;
    }

    public int GetBattleID()
    {
        return m_battleID;
    }

    public int GetSceneID()
    {
        return m_sceneID;
    }

    public CBattleWinUnitConfig GetCheckWinCfg()
    {
        return m_checkWinCfg;
    }

    public CBattleLoseUnitConfig GetCheckLoseCfg()
    {
        return m_checkLoseCfg;
    }

    public CDuplicateRoleAbilityUnitConfig GetRoleAbilityCfg()
    {
        return m_roleAbilityCfg;
    }

    public long GetAttackPlayerID()
    {
        return m_attackPlayerID;
    }

    public long GetDefendPlayerID()
    {
        return m_defendPlayerID;
    }

    public int GetAttackPlayerPower()
    {
        return m_attackPlayerPower;
    }

    public int GetDefendPlayerPower()
    {
        return m_defendPlayerPower;
    }

    public string GetAttackPlayerName()
    {
        return m_attackPlayerName;
    }

    public string GetDefendPlayerName()
    {
        return m_defendPlayerName;
    }

    public int GetAttackPlayerLookface()
    {
        return m_attackPlayerLookface;
    }

    public int GetDefendPlayerLookface()
    {
        return m_defendPlayerLookface;
    }

    public int GetDuplicateType()
    {
        return m_duplicateType;
    }

    public int GetDuplicateBattleType()
    {
        return m_duplicateBattleType;
    }

    public string GetBattleMusic()
    {
        return m_duplicateBattleMusic;
    }

    public int GetDuplicateSelfRoleOpenShow()
    {
        return m_duplicateSelfRoleOpenShow;
    }

    public int GetDuplicateCameraFollowRole()
    {
        return m_duplicateCameraFollowRole;
    }

    public bool GetDuplicateStartUIEffect()
    {
        return m_startUIEffect;
    }

    public bool GetControlRole()
    {
        return m_controlRoleFlag;
    }

    public float GetDuplicateBossAngerTime()
    {
        return m_duplicateBossAngerTime;
    }

    public int GetDuplicatePower()
    {
        return m_duplicatePower;
    }

    public int GetDuplicateDeadSelfFlag()
    {
        return m_duplicateDeadSelfFlag;
    }

    public int GetDuplicateDeadMonsterFlag()
    {
        return m_duplicateDeadMonsterFlag;
    }

    public int GetDuplicateBuff()
    {
        return m_nDuplicateBuff;
    }

    public bool HaveSendBattleCheckMsg()
    {
        return m_haveSendBattleCheckMsg;
    }

    /// <summary>
    /// Returns the ratio of the side opposite the target: a target on the self front gets the
    /// enemy's ratio, and a target on the enemy front gets the self ratio. Any other front returns
    /// 1, meaning no change.
    /// </summary>
    public float GetFightPowerFrontSuppressRatio(int targetFront)
    {
        if (targetFront == FRONT_SELF_CODE)
        {
            return m_fightPowerEnemySuppressRatio;
        }
        else if (targetFront == FRONT_ENEMY_CODE)
        {
            return m_fightPowerSelfSuppressRatio;
        }
        return 1;
    }

    /// <summary>
    /// Unlike the ratio, this returns the value of the side it is given. Any other front returns 0.
    /// </summary>
    public float GetFightPowerFrontSuppressStatusResist(int front)
    {
        if (front == FRONT_SELF_CODE)
        {
            return m_fightPowerSelfSuppressStatusResist;
        }
        else if (front == FRONT_ENEMY_CODE)
        {
            return m_fightPowerEnemySuppressStatusResist;
        }
        return 0;
    }

    public bool GetDuplicateUseLifeRecovery()
    {
        return m_useLifeRecovery;
    }

    public bool GetDuplicateOutFightEnemyFullLife()
    {
        return m_outFightEnemyFullLife;
    }

    public bool GetFightReplay()
    {
        return m_isFightReplay;
    }

    /// <summary>
    /// Reads the flag from the ATTACK_WIN_CODE line; any positive value counts as a win.
    /// </summary>
    public bool GetReplaySelfWin()
    {
        if (m_replaySelfWin > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the live list of the first entry for the role that matches the type. If the type is
    /// unknown, the loop goes on to later entries with the same ID. When nothing matches, a new
    /// empty list is returned, so callers never receive null.
    /// </summary>
    public List<bool> GetFightRoleRandomList(long roleID, int randomType)
    {
        for (int i = 0; i < m_roleRandomList.Count; i++)
        {
            if (m_roleRandomList[i].roleID == roleID)
            {
                if (randomType == RANDOM_TYPE_ATTACK)
                {
                    return m_roleRandomList[i].attackList;
                }
                else if (randomType == RANDOM_TYPE_SKILL_ATTACK)
                {
                    return m_roleRandomList[i].skillAttackList;
                }
                else if (randomType == RANDOM_TYPE_HIT_DODGE)
                {
                    return m_roleRandomList[i].hitDodgeList;
                }
                else if (randomType == RANDOM_TYPE_STATUS)
                {
                    return m_roleRandomList[i].statusList;
                }
                else if (randomType == RANDOM_TYPE_ATTENDANT_HIT_STATUS)
                {
                    return m_roleRandomList[i].attendantHitStatusList;
                }
                else if (randomType == RANDOM_TYPE_ATTENDANT_UNDERATTACK_STATUS)
                {
                    return m_roleRandomList[i].attendantUnderAttackStatusList;
                }
                else if (randomType == RANDOM_TYPE_AMBIT_SKILL)
                {
                    return m_roleRandomList[i].ambitSkillList;
                }
            }
        }
        return new List<bool>();
    }

    public void StartFight()
    {
        // m_sceneID comes from the map config in InitFightData, so an earlier scene ID stays in
        // use when the map lookup failed.
        Singleton<CSceneManager>.singleton.LoadFightScene(m_sceneID);
    }

    public void StopFight()
    {
        // Only the role list is emptied; submit records, the dead list and the other lists remain
        // until the next InitFightData.
        m_roleList.Clear();
    }

    /// <summary>
    /// Splits on CRLF only, so a lone LF stays inside a line. Each piece goes through the live
    /// parser, and the first dump line (DUPLICATE_ID_CODE) resets the state and sets replay mode
    /// before the rest is read.
    /// </summary>
    public void SetFightReplayStart(string info)
    {
        Regex r = new Regex("\r\n");
        string[] infoArr = r.Split(info);
        for (int i = 0; i < infoArr.Length; i++)
        {
            AppendSingleBattleInfo(infoArr[i]);
        }
    }

    public void Clear()
    {
    }

    /// <summary>
    /// Sent whether or not a replay is running, with the current battle ID and the role to rescue.
    /// </summary>
    public void SendBattleRescueOptMsg(long rescueRoleID)
    {
        CMsgBattleOtherOptMsg msgData = new CMsgBattleOtherOptMsg();
        msgData.Create(1, GetBattleID(), rescueRoleID, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msgData);
    }

    /// <summary>
    /// Like the rescue message, but carries the role and its skill ID under a different op code.
    /// </summary>
    public void SendBattleCallOptMsg(long roleID, int skillID)
    {
        CMsgBattleOtherOptMsg msgData = new CMsgBattleOtherOptMsg();
        msgData.Create(2, GetBattleID(), roleID, skillID);
        Singleton<NetworkMgr>.singleton.SendMsg(msgData);
    }

    /// <summary>
    /// Sent without checking replay mode or btFlag.
    /// </summary>
    public void SendBattleRetreatMsg()
    {
        CMsgAction msgAction = new CMsgAction();
        msgAction.Create(6, GetBattleID(), 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msgAction);
    }

    /// <summary>
    /// Carries no battle ID, only the auto-battle value.
    /// </summary>
    public void SyncAutoBattle(int nAutoBattle)
    {
        CMsgAction msgAction = new CMsgAction();
        msgAction.Create(8, nAutoBattle, 0);
        Singleton<NetworkMgr>.singleton.SendMsg(msgAction);
    }

    /// <summary>
    /// Sent only in a live battle whose config enables logging. The order mirrors what
    /// AppendSingleBattleInfo reads back: the duplicate line first so playback re-initializes
    /// before anything else, then the dead list, the submit records, the original info lines, the
    /// win flag, and finally the "#0," end marker that the parser ignores.
    /// </summary>
    public void SendBattleAllReplayMsg(bool selfWin)
    {
        if (!m_isFightReplay && m_logFlag)
        {
            SendBattleReplayMsg("#" + DUPLICATE_ID_CODE.ToString() + "," + m_duplicateID.ToString());
            int i = 0;
            string data = "#" + DEAD_CODE.ToString() + ",";
            // Joins the IDs with commas and no trailing comma: deaths 5 and 7 give "#98,5,7".
            for (i = 0; i < m_deadList.Count; i++)
            {
                if (i == m_deadList.Count - 1)
                {
                    data = data + m_deadList[i].ToString();
                }
                else
                {
                    data = data + m_deadList[i].ToString() + ",";
                }
            }
            SendBattleReplayMsg(data);
            for (i = 0; i < m_submitList.Count; i++)
            {
                SendBattleReplayMsg(m_submitList[i].GetInfo());
            }
            for (i = 0; i < m_fightInfoList.Count; i++)
            {
                SendBattleReplayMsg(m_fightInfoList[i]);
            }
            if (selfWin)
            {
                SendBattleReplayMsg("#" + ATTACK_WIN_CODE.ToString() + ",1");
            }
            else
            {
                SendBattleReplayMsg("#" + ATTACK_WIN_CODE.ToString() + ",0");
            }
            SendBattleReplayMsg("#" + SEND_END_CODE.ToString() + ",");
        }
    }

    /// <summary>
    /// Sends the cast records in batches of 30 with the battle ID: 65 records go out as 30, 30 and
    /// 5. Nothing is sent in a replay or when btFlag is 0.
    /// </summary>
    public void SendBattleTimeCheckMsg()
    {
        if (!m_isFightReplay && m_btFlag != 0)
        {
            List<CMsgBattleTimeCheck.ST_GENERALS_UNIT> msgList = new List<CMsgBattleTimeCheck.ST_GENERALS_UNIT>();
            foreach (CFightRoleCastSkillUnitData castData in m_castSkillList)
            {
                CMsgBattleTimeCheck.ST_GENERALS_UNIT msgData = new CMsgBattleTimeCheck.ST_GENERALS_UNIT();
                msgData.ucType = (byte)castData.type;
                msgData.ucCrit = (byte)castData.crit;
                msgData.nGeneralsID = castData.roleID;
                msgData.nTargetGeneralsID = castData.targetRoleID;
                msgData.nWuSkillID = castData.skillID;
                msgData.nTime = castData.time;
                msgData.nDamage = castData.damage;
                msgList.Add(msgData);
                if (msgList.Count >= 30)
                {
                    CMsgBattleTimeCheck timeCheckMsg = new CMsgBattleTimeCheck();
                    timeCheckMsg.Create(GetBattleID(), msgList);
                    Singleton<NetworkMgr>.singleton.SendMsg(timeCheckMsg);
                    msgList.Clear();
                }
            }
            if (msgList.Count > 0)
            {
                CMsgBattleTimeCheck timeCheckMsg = new CMsgBattleTimeCheck();
                timeCheckMsg.Create(GetBattleID(), msgList);
                Singleton<NetworkMgr>.singleton.SendMsg(timeCheckMsg);
            }
        }
    }

    /// <summary>
    /// Skipped entirely in a replay. It sends the cast batches and the replay dump first, then the
    /// summary. The winner ID is the attacker when bWin is set and the defender otherwise.
    /// </summary>
    public void SendBattleCheckMsg(bool bWin = false)
    {
        if (!m_isFightReplay)
        {
            SendBattleTimeCheckMsg();
            SendBattleAllReplayMsg(bWin);
            long winPlayerID = GetAttackPlayerID();
            if (!bWin)
            {
                winPlayerID = GetDefendPlayerID();
            }
            List<CFightSubmitUnitData> submitList = GetAllSubmit();
            int randomData = 0;
            // Checksum over the stats of every submit record: two records whose stat fields sum to
            // 100 and 150 give 250. Every batch carries the same checksum.
            foreach (CFightSubmitUnitData submitData in submitList)
            {
                randomData += submitData.maxLife;
                randomData += submitData.physicalAttack;
                randomData += submitData.magicAttack;
                randomData += submitData.physicalDefend;
                randomData += submitData.magicDefend;
                randomData += submitData.moveSpeed;
                randomData += submitData.crit;
                randomData += submitData.critDamage;
                randomData += submitData.randomData;
            }
            List<CMsgBattleCheckMsg.ST_GENERALS_UNIT> msgList = new List<CMsgBattleCheckMsg.ST_GENERALS_UNIT>();
            foreach (CFightSubmitUnitData submitData in submitList)
            {
                CMsgBattleCheckMsg.ST_GENERALS_UNIT msgData = new CMsgBattleCheckMsg.ST_GENERALS_UNIT();
                msgData.nOwnerID = submitData.playerID;
                msgData.nGeneralsID = submitData.roleID;
                msgData.nDamage = submitData.damage;
                msgData.nLife = submitData.life;
                msgData.nStep = submitData.step;
                msgList.Add(msgData);
                // Batches of 30 records. Each batch repeats the totals: the fight time in
                // milliseconds rounded up (12.3456 s gives 12346), the checksum, the winner, the
                // step results and the full record count, so the receiver can tell how many
                // records to expect.
                if (msgList.Count >= 30)
                {
                    CMsgBattleCheckMsg checkMsg = new CMsgBattleCheckMsg();
                    checkMsg.Create(GetBattleID(), Mathf.CeilToInt(CFightStage.singleton.fightTime * 1000.0f), randomData, winPlayerID, (byte)m_budokaiSelfStepWin1, (byte)m_budokaiSelfStepWin2, (byte)m_budokaiSelfStepWin3, submitList.Count, msgList);
                    Singleton<NetworkMgr>.singleton.SendMsg(checkMsg);
                    msgList.Clear();
                }
            }
            if (msgList.Count > 0)
            {
                CMsgBattleCheckMsg checkMsg = new CMsgBattleCheckMsg();
                checkMsg.Create(GetBattleID(), Mathf.CeilToInt(CFightStage.singleton.fightTime * 1000.0f), randomData, winPlayerID, (byte)m_budokaiSelfStepWin1, (byte)m_budokaiSelfStepWin2, (byte)m_budokaiSelfStepWin3, submitList.Count, msgList);
                Singleton<NetworkMgr>.singleton.SendMsg(checkMsg);
            }
        }
    }

    /// <summary>
    /// Wraps one replay line in a single-battle message with the current battle ID; it does not
    /// check replay mode, so the guard sits in SendBattleAllReplayMsg.
    /// </summary>
    public void SendBattleReplayMsg(string info)
    {
        CMsgSingleBattle singleBattleMsg = new CMsgSingleBattle();
        singleBattleMsg.Create(0, 0, 0, GetBattleID(), 0, info);
        Singleton<NetworkMgr>.singleton.SendMsg(singleBattleMsg);
    }
}
