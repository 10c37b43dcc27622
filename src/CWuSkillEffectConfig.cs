/*
 * Loads the skill-effect table from dict_wu_skill_effect.csv into a map keyed by effect ID, using
 * the same load, clear and fill steps as the skill table. It also defines three sets of integer
 * codes for unit type, skill type and damage type.
 */
using System.Collections.Generic;

public class CWuSkillEffectConfig : SingletonConfig<CWuSkillEffectConfig>, IConfigLoader
{
    /// <summary>
    /// Each group of codes is numbered independently, so the same number, such as 1, means
    /// different things in different groups.
    /// </summary>
    public const int TYPE_HERO_GENERALS = 0; // 英雄将领 
    public const int TYPE_NORMAL_MONSTER = 1; // 普通怪 
    public const int TYPE_BOSS_MONSTER = 2; // 精英怪 

    public const int SKILL_TYPE_ATTACK		= 1; // 攻击 
    public const int SKILL_TYPE_RECOVERY	= 2; // 恢复 
    public const int SKILL_TYPE_PASSIVE		= 3; // 被动 
    public const int SKILL_TYPE_BUFF		= 4; // BUFF 
    public const int SKILL_TYPE_CALL		= 5; // 召唤 
    public const int SKILL_TYPE_CHARGE		= 6; // 冲锋 
    public const int SKILL_TYPE_SHUNYI		= 7; // 瞬移 
	public const int SKILL_TYPE_JUMP		= 8; // 神行 

    public const int SKILL_DAMAGE_TYPE_PHYSICAL		= 1; // 物理伤害 
    public const int SKILL_DAMAGE_TYPE_MAGIC		= 2; // 魔法伤害 
    public const int SKILL_DAMAGE_TYPE_REAL			= 3; // 真实伤害 

	public string strFileName = "dict_wu_skill_effect.csv";
	Dictionary<int, CWuSkillEffectUnitConfig> mapConfig = new Dictionary<int, CWuSkillEffectUnitConfig>();

	public bool IsNeedConvertEncoding()
	{
		return true;
	}

	public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}

	public void LoaderSuccess(string strFileName, byte[] buf)
	{
		CSVFileHelper helper = new CSVFileHelper();

		bool bSucceed = helper.open(buf);
		if (!bSucceed) return;

		mapConfig.Clear();

		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CWuSkillEffectUnitConfig data = new CWuSkillEffectUnitConfig();
			data.Init(pair.Value);
			AppendWuSkillEffectData(data);
		}
	}

	void AppendWuSkillEffectData(CWuSkillEffectUnitConfig unit)
	{
		// A later row with the same ID overwrites the earlier one.
		if (mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID, unit);
		}
	}

	public CWuSkillEffectUnitConfig GetWuSkillEffectData(int nID)
	{
		// Returns null for an unknown ID; the skill config's icon and name lookups check for that.
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}

		return null;
	}

}
