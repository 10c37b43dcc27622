/*
 * Loads dialogue rows into a flat list in the order the parsed CSV map enumerates them, and
 * returns the lines of one dialogue group on request. The nested enums name the arrow, face slot
 * and face display codes.
 */
using System.Collections.Generic;

public class CDialogueConfig : SingletonConfig<CDialogueConfig>, IConfigLoader
{
	public string strFileName = "dialogue.csv";
	private List <CDialogueUnitConfig> lstDiaglogue = new List <CDialogueUnitConfig>();

	#region IConfigLoader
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
		CSVFileHelper csv = new CSVFileHelper();
		bool bHaveRecord = csv.open(buf);
		if (!bHaveRecord)
		{
			return;
		}

		// No deduplication happens here; every parsed row is appended after the list is emptied.
		lstDiaglogue.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDialogueUnitConfig unitConfig = new CDialogueUnitConfig();
			unitConfig.Init(kvp.Value);
			lstDiaglogue.Add(unitConfig);
		}
	}
	#endregion
	public List<CDialogueUnitConfig> GetDialogueListByGroupID( int nGroupID )
	{
		List<CDialogueUnitConfig> listDiaglogue = new List<CDialogueUnitConfig>();
		// Scans the whole list, so matches keep their load order, and an unknown group gives an
		// empty list, not null.
		for (int i = 0; i < lstDiaglogue.Count; i++)
		{
			if( lstDiaglogue[i].nGroupID == nGroupID)
			{
				listDiaglogue.Add (lstDiaglogue[i]);
			}
		}
		return listDiaglogue;
	}

	// 1：向左的箭头，2：向右的箭头
	public enum DIALOGUE_ARROW
	{
		DIALOGUE_ARROW_LEFT = 1,
		DIALOGUE_ARROW_RIGHT = 2
	}
	// 0:英雄头像，1~3:角色头像
	public enum DIALOGUE_FACE_ID
	{
		DIALOGUE_FACE_ID_HERO = 0,
		DIALOGUE_FACE_ID_ROLE1 = 1,
		DIALOGUE_FACE_ID_ROLE2 = 2,
		DIALOGUE_FACE_ID_ROLE3 = 3,
	}
	// 1：显示图片 2：显示3D模型
	public enum DIALOGUE_FACE_TYPE
	{
		DIALOGUE_FACE_TYPE_PIC = 1,
		DIALOGUE_FACE_TYPE_MODLE = 2
	}
}
