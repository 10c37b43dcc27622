/*
 * Loads the skill table from dict_wu_skill.csv into a map keyed by skill ID and answers lookups by
 * ID. Loading runs through the shared singleton loader, which hands the file bytes to
 * LoaderSuccess, and each parsed row becomes a CWuSkillUnitConfig. Icon and name lookups go one
 * step further, through the skill's effect ID into the skill-effect config.
 */
using System.Collections.Generic;

public class CWuSkillConfig : SingletonConfig<CWuSkillConfig>, IConfigLoader
{
	public string strFileName = "dict_wu_skill.csv";
	Dictionary<int, CWuSkillUnitConfig> mapConfig = new Dictionary<int, CWuSkillUnitConfig>();

	public bool IsNeedConvertEncoding()
	{
		// Returning true makes the shared loader convert the bytes from GB18030 to UTF-8 before
		// parsing.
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

		// The map is cleared only after the bytes parse, so a failed open keeps the previously
		// loaded map.
		mapConfig.Clear();

		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CWuSkillUnitConfig data = new CWuSkillUnitConfig();
			data.Init(pair.Value);
			AppendWuSkillData(data);
		}
	}

	void AppendWuSkillData(CWuSkillUnitConfig unit)
	{
		// A duplicate ID replaces the earlier entry instead of throwing, as Add would.
		if (mapConfig.ContainsKey(unit.nID))
		{
			mapConfig[unit.nID] = unit;
		}
		else
		{
			mapConfig.Add(unit.nID, unit);
		}
	}

	public CWuSkillUnitConfig GetWuSkillData(int nID)
	{
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}

		return null;
	}

    public int GetSkillIconByID(int nSkillID)
    {
        if (mapConfig.ContainsKey(nSkillID))
        {
            CWuSkillEffectUnitConfig config = CConfig.SkillEffect.GetWuSkillEffectData(mapConfig[nSkillID].nWuSkillEffectID);
            if (config != null)
            {
                return config.nIcon; 
            }
        }
        // If there is no skill row or no effect row, the skill ID itself is returned as the icon
        // value.
        return nSkillID;
    }

    public string GetSkillName(int nSkillID)
    {
        if (mapConfig.ContainsKey(nSkillID))
        {
            CWuSkillEffectUnitConfig config = CConfig.SkillEffect.GetWuSkillEffectData(mapConfig[nSkillID].nWuSkillEffectID);
            if (config != null)
            {
                return config.strName;
            }
        }
        return string.Empty;
    }

    public int CompSkillLevel(int nBaseSkillID, int nNextSkillID)
    {
        CWuSkillUnitConfig bsconfig = CConfig.Skill.GetWuSkillData(nBaseSkillID);
        CWuSkillUnitConfig nsconfig = CConfig.Skill.GetWuSkillData(nNextSkillID);
        if (bsconfig != null && nsconfig != null)
        {
            // Both IDs are looked up through CConfig.Skill, and the result is next minus base
            // level; levels 3 and 5 give 2. A missing ID also yields 0, the same as equal levels.
            return nsconfig.nLevel - bsconfig.nLevel;
        }
        return 0;
    }
}
