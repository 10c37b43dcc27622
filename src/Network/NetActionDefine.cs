namespace Network
{
    /// <summary>
    /// Action codes (ucAction) of the MSG_ACTION 1011 replies NetworkMgr handles: the stAction.TYPE
    /// numbers the client sends the matching queries with.
    /// </summary>
    public enum MSG_ACTION
    {
        MSG_ACTION_HEART_BEAT = 2, // stAction.TYPE.ACT_HEART_BEAT
        MSG_ACTION_SERVER_RUN_DAY = 5, // stAction.TYPE.ACT_QUERY_SERVER_RUN_DAYS
        MSG_ACTION_CITY_TASK_OVER = 7, // stAction.TYPE.ACT_CITY_TASK_PUBLISH_REFRESH
        MSG_ACTION_AUTO_BATTLE = 8, // stAction.TYPE.ACT_AUTO_BATTLE
        // CPlayerInfoData.QueryActionLoginQueryEnd sends 11 and waits for this reply.
        MSG_ACTION_LOGIN_DATA_END = 11, // stAction.TYPE.ACT_CLIENT
        MSG_ACTION_WEIBO = 9, // stAction.TYPE.ACT_QUERY_COMMON_TIMES
        MSG_ACTION_EQUIP_ID_LIST = 13, // stAction.TYPE.ACT_AWARD_ITEM_TYPE
        MSG_ACTION_BATTLE_FLAG = 14, // stAction.TYPE.ACT_IN_BATTLE
        MSG_ACTION_RECONNECT_SERVER_TIMEOUT = 15, // stAction.TYPE.ACT_RECONNECT_TIMEOUT
        MSG_ACTION_MASTER_POTION_HEAL_CHANGE = 17, // stAction.TYPE.ACT_CITY_PREFECT_ADD_LIFE_PERCENT
        MSG_ACTION_GUILD_WAR_BATTLE_GAIN_SCORE = 19, // stAction.TYPE.ACT_CORPS_BATTLE_GAIN_SCORE
        MSG_ACTION_NTF_TO_CLIENT_OFFLINE = 21, // stAction.TYPE.ACT_CHEAT
    }

    /// <summary>
    /// Action codes CRoleData sends with CMsgAction (stAction.TYPE numbers).
    /// </summary>
    public enum enActionType
    {
        ACT_GETGENERALSLIST = 1, // stAction.TYPE.ACT_QUERY_GENERALS_LIST
        ACT_GENERALSFRAGMENT = 4, // stAction.TYPE.ACT_QUERY_GENERALS_FRAGMENT_LIST
    }

    /// <summary>
    /// Action codes CSocialData sends with CMsgAction (stAction.TYPE numbers).
    /// </summary>
    public enum EActionType
    {
        ACTION_TALK_BIGWORLD = 12, // stAction.TYPE.ACT_SET_RECV_BIG_WORLD_MSG
    }

    /// <summary>
    /// ucType of CMsgPlayerMapOpt 1009, as the server answers it (stPlayerMapOpt.TYPE).
    /// </summary>
    public enum enPlayerMapOpt
    {
        PLAYER_INTO_MAP = 0, // stPlayerMapOpt.TYPE.TYPE_ENTER_MAP
    }
}
