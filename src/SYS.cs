/// <summary>
/// Compile-time constants: text code pages, string size limits, heartbeat and loop limits, time
/// units, and numeric bounds.
/// </summary>
public class SYS {
    /// <summary>
    /// A const flag, so any branch on it is fixed at compile time.
    /// </summary>
    public const bool PAGE_CODE_CONVERT  = true;
    /// <summary>
    /// All three code-page names are GB18030, a Chinese character encoding standard.
    /// </summary>
    public const string PAGE_CODE_LOCALIZE = "gb18030";
    public const string PAGE_CODE_DEV      = "gb18030";
    public const string PAGE_CODE_CONFIG     = "gb18030";
    
    public const int MAX_NAME_SIZE = 16;
    public const int MAX_TITLE_SIZE = 31;
    public const int MAX_LONG_NAME_SIZE = 64;
	public const int MAX_COMMON_DESC_SIZE = 64;
	public const int MAX_DESC_SIZE = 128;
	public const int MAX_WORD_SIZE = 256;
	public const int MAX_WALLOW_IDCARD_SIZE = 19;	// 防沉迷身份证
    public const int MAX_CHATWORDS_SIZE = 100;
    public const int MAX_GIFT_CODE_SIZE = 128;      // 礼包码的最大长度
    public const int MAX_HEART_BEAT_COUNT = 2;      // 心跳超时次数上限值
    public const int MAX_LOOP_LIMIT = 5000000;      // 大循环的上限值(500万)

    public const int DEFALUT_HEART_BEAT_SECOND = 15;    // 默认的心跳时间
	// 服务器ID转换成字符串时的偏移量
    public const int SERVER_ID_PLACE = 10000;
	
    // 时间单位
    public const int MILLISECOND = 1000;
    /// <summary>
    /// Seconds per minute, hour (60 × 60) and day (24 × 3600).
    /// </summary>
    public const int MIN_SECOND = 60;
    public const int HOUR_SECOND = 3600;
    public const int DAY_SECOND = 86400;
    public const int RES_LOAD_DELAY_FRAME   = 20;

    public const int MIN_PLAYER_ACCOUNT_ID  = 10001; //账号ID不为0

    public const int MAX_RANDOM_NUMBER = 2000000000; //二十亿随机数
    /// <summary>
    /// Both bounds stay below int.MaxValue, 2,147,483,647.
    /// </summary>
    public const int MAX_INT_NUMBER = 2100000000; //二十一亿
};
