/*
 * Holds two static utilities with no shared state. ReLoadConfigData asks each listed
 * SingletonConfig<T> singleton to reload, one after another in the written order.
 * CompressZIPConfigData packs the loose files in the StreamingAssets/Config folder under
 * Application.dataPath into a password-set Config.zip in that same folder. It deletes each source
 * file right after its bytes are written. After it runs, the folder holds the archive, any
 * subfolders and any files whose path contains ".meta" or "Config.zip".
 */
using UnityEngine;

public class CConfigLoader
{
	public static void Init()
	{
	}

	/// <summary>
	/// Calls SingletonConfig&lt;T&gt;.ReLoadConfigData for each config type in the written order,
	/// and nothing else. A config type left out of this list is not refreshed by this method, so a
	/// new config class must be added here to take part.
	/// </summary>
	public static void ReLoadConfigData()
	{
		SingletonConfig<CStringConfig>.ReLoadConfigData();

		SingletonConfig<CConfigConfig>.ReLoadConfigData();

		SingletonConfig<CStageConfigConfig>.ReLoadConfigData();

		SingletonConfig<CSceneConfig>.ReLoadConfigData();

		SingletonConfig<CActionConfig>.ReLoadConfigData();

		SingletonConfig<CAttribConfig>.ReLoadConfigData();

		SingletonConfig<CArtifactConfig>.ReLoadConfigData();

    SingletonConfig<CCorpsCastleConfig>.ReLoadConfigData();

    SingletonConfig<CArtifactRefineConfig>.ReLoadConfigData();

		SingletonConfig<CArtifactRefineProgressConfig>.ReLoadConfigData();

		SingletonConfig<CAttributeEnumConfig>.ReLoadConfigData();

		SingletonConfig<CItemTypeConfig>.ReLoadConfigData();

		SingletonConfig<CRoleTypeConfig>.ReLoadConfigData();

		SingletonConfig<CRoleSkillOrderConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateTypeConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateInfoConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateTrapConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateRoleAbilityConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateTimeTriggerConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateTreasureConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateCameraConfig>.ReLoadConfigData();

		SingletonConfig<CDuplicateBuffConfig>.ReLoadConfigData();

		SingletonConfig<CBattleWinConfig>.ReLoadConfigData();

		SingletonConfig<CBattleLoseConfig>.ReLoadConfigData();

		SingletonConfig<CForceSuppressConfig>.ReLoadConfigData();

		SingletonConfig<CMapConfig>.ReLoadConfigData();

		SingletonConfig<CMapLinkConfig>.ReLoadConfigData();

		SingletonConfig<CMapLockConfig>.ReLoadConfigData();

		SingletonConfig<CMapAirWallConfig>.ReLoadConfigData();

		SingletonConfig<CRoleVisualConfig>.ReLoadConfigData();

		SingletonConfig<CRoleVisualEffectConfig>.ReLoadConfigData();

		SingletonConfig<CWeaponVisualConfig>.ReLoadConfigData();

		SingletonConfig<CRoleVisualFightEffectConfig>.ReLoadConfigData();

		SingletonConfig<CRoleMotionTimeConfig>.ReLoadConfigData();

		SingletonConfig<CRoleAttackSoundConfig>.ReLoadConfigData();

		SingletonConfig<CSkillSoundConfig>.ReLoadConfigData();

		SingletonConfig<CRoleAttackFunConfig>.ReLoadConfigData();

		SingletonConfig<CRoleAttackEffectConfig>.ReLoadConfigData();

		SingletonConfig<CStageObjectVisualConfig>.ReLoadConfigData();

		SingletonConfig<CMonsterTypeConfig>.ReLoadConfigData();

		SingletonConfig<CMonsterDataConfig>.ReLoadConfigData();

		SingletonConfig<CEffectTimeConfig>.ReLoadConfigData();

		SingletonConfig<CTrajectoryTypeConfig>.ReLoadConfigData();

		SingletonConfig<CEventConfig>.ReLoadConfigData();

		SingletonConfig<CEventVisualConfig>.ReLoadConfigData();

		SingletonConfig<CEventTriggerConfig>.ReLoadConfigData();

		SingletonConfig<CRoleShapeshiftConfig>.ReLoadConfigData();

		SingletonConfig<CRoleTransformVisualConfig>.ReLoadConfigData();

		SingletonConfig<CWorldEventConfig>.ReLoadConfigData();

		SingletonConfig<CWorldEventTriggerConfig>.ReLoadConfigData();

		SingletonConfig<CSingleStatusConfig>.ReLoadConfigData();

		SingletonConfig<CCityTypeConfig>.ReLoadConfigData();

		SingletonConfig<CWuSkillConfig>.ReLoadConfigData();

		SingletonConfig<CWuSkillEffectConfig>.ReLoadConfigData();

		SingletonConfig<CSkillAreaConfig>.ReLoadConfigData();

		SingletonConfig<CSkillAlarmConfig>.ReLoadConfigData();

		SingletonConfig<CThreeAttackEffectConfig>.ReLoadConfigData();

		SingletonConfig<CDeathSkillConfig>.ReLoadConfigData();

		SingletonConfig<CLevUpConfig>.ReLoadConfigData();

		SingletonConfig<CFunConfigConfig>.ReLoadConfigData();

		SingletonConfig<CFunCostConfig>.ReLoadConfigData();

		SingletonConfig<CFunOpenConfig>.ReLoadConfigData();

		SingletonConfig<CExchangeConfig>.ReLoadConfigData();

		SingletonConfig<CRoleInfoConfig>.ReLoadConfigData();

		SingletonConfig<CLuckDrawConfig>.ReLoadConfigData();

		SingletonConfig<CItemUpgradeStarConfig>.ReLoadConfigData();

		SingletonConfig<CItemStrengthConfig>.ReLoadConfigData();

		SingletonConfig<CVIPConfig>.ReLoadConfigData();

		SingletonConfig<CLeagueConfig>.ReLoadConfigData();

		SingletonConfig<CPreviewAwardConfig>.ReLoadConfigData();

		SingletonConfig<CGeneralsMapConfig>.ReLoadConfigData();

    SingletonConfig<CFixActivityConfig>.ReLoadConfigData();

		SingletonConfig<CTaskTemplateConfig>.ReLoadConfigData();

		SingletonConfig<CAwardConfig>.ReLoadConfigData();

		SingletonConfig<CRoleFateConfig>.ReLoadConfigData();

		SingletonConfig<CRoleFateComposeConfig>.ReLoadConfigData();

		SingletonConfig<CRoleUpgradeRankConfig>.ReLoadConfigData();

		SingletonConfig<CRolePositionConfig>.ReLoadConfigData();

		SingletonConfig<CShopItemConfig>.ReLoadConfigData();

		SingletonConfig<CDialogueConfig>.ReLoadConfigData();

		SingletonConfig<CRechargeConfig>.ReLoadConfigData();

		SingletonConfig<CActivityTypeConfig>.ReLoadConfigData();

		SingletonConfig<CSoundEffectConfig>.ReLoadConfigData();

		SingletonConfig<CNewbieGuideConfig>.ReLoadConfigData();

		SingletonConfig<CNewbieGuideFightConfig>.ReLoadConfigData();

		SingletonConfig<CNameConfig>.ReLoadConfigData();

		SingletonConfig<CSensitiveWordsConfig>.ReLoadConfigData();

		SingletonConfig<CFormulaParentsConfig>.ReLoadConfigData();

		SingletonConfig<CFormulaTypeConfig>.ReLoadConfigData();

		SingletonConfig<CItemDropConfig>.ReLoadConfigData();

		SingletonConfig<CGoldChartConfig>.ReLoadConfigData();

		SingletonConfig<CQuestionConfig>.ReLoadConfigData();

		SingletonConfig<CTradeGoodsConfig>.ReLoadConfigData();

		SingletonConfig<CTradeMessageConfig>.ReLoadConfigData();

		SingletonConfig<CBGMZInfoConfig>.ReLoadConfigData();

		SingletonConfig<CBGMZRoadPathConfig>.ReLoadConfigData();

		SingletonConfig<CWorldSoundConfig>.ReLoadConfigData();

		SingletonConfig<CWorldTourConfig>.ReLoadConfigData();

		SingletonConfig<CPeerageTypeConfig>.ReLoadConfigData();

		SingletonConfig<CPeeragePrivilegeConfig>.ReLoadConfigData();

		SingletonConfig<CPeerageUpgradeConditionConfig>.ReLoadConfigData();

		SingletonConfig<CLoadingTipConfig>.ReLoadConfigData();

		SingletonConfig<CCityPrizeConfig>.ReLoadConfigData();

		SingletonConfig<CSuitItemTypeConfig>.ReLoadConfigData();

		SingletonConfig<CStrengthenConfig>.ReLoadConfigData();

		SingletonConfig<CGameActivityConfig>.ReLoadConfigData();

		SingletonConfig<CRoleBiographyConfig>.ReLoadConfigData();

		SingletonConfig<CRoleSkinConfig>.ReLoadConfigData();

		SingletonConfig<CRoleWeaponConfig>.ReLoadConfigData();

		SingletonConfig<CPhalanxConfig>.ReLoadConfigData();

		SingletonConfig<CActivityAwardReqConfig>.ReLoadConfigData();

		SingletonConfig<CGeneralsWeeklyConfig>.ReLoadConfigData();

		SingletonConfig<COfficerConfig>.ReLoadConfigData();

    SingletonConfig<CItemWashConfig>.ReLoadConfigData();

		SingletonConfig<CRoleOriginalItemConfig>.ReLoadConfigData();

		SingletonConfig<CRoleUpgradeStarConfig>.ReLoadConfigData();

		SingletonConfig<CItemUpgradeQualityConfig>.ReLoadConfigData();

		SingletonConfig<CGoldHeartConfig>.ReLoadConfigData();

		SingletonConfig<CTreasureGetTypeConfig>.ReLoadConfigData();

		SingletonConfig<CTreasureUpgradeConfig>.ReLoadConfigData();

		SingletonConfig<CHonorConfig>.ReLoadConfigData();

		SingletonConfig<CHonorAgainstConfig>.ReLoadConfigData();

		SingletonConfig<CHonorLvlConfig>.ReLoadConfigData();

		SingletonConfig<CHonorRankConfig>.ReLoadConfigData();

		SingletonConfig<CRoleTalentConfig>.ReLoadConfigData();

		SingletonConfig<CRoleTalentVIPConfig>.ReLoadConfigData();

		SingletonConfig<CRoleTalentCostConfig>.ReLoadConfigData();

		SingletonConfig<CActivityIconConfig>.ReLoadConfigData();

    SingletonConfig<CMountConfig>.ReLoadConfigData();

		SingletonConfig<CPhalanxLevConfig>.ReLoadConfigData();

		SingletonConfig<CPhalanxPromotionConfig>.ReLoadConfigData();

		SingletonConfig<CTreasureComposeConfig>.ReLoadConfigData();

		SingletonConfig<CItemBreakThroughConfig>.ReLoadConfigData();

		SingletonConfig<CRoleVisualPosConfig>.ReLoadConfigData();

    SingletonConfig<CRoleDialogVisualPosConfig>.ReLoadConfigData();

		SingletonConfig<CItemRealConfig>.ReLoadConfigData();

		SingletonConfig<CItemRealLibConfig>.ReLoadConfigData();

		SingletonConfig<CVIPGuideConfig>.ReLoadConfigData();

		SingletonConfig<CItemEffectConfig>.ReLoadConfigData();

		SingletonConfig<CMonsterNPCConfig>.ReLoadConfigData();

		SingletonConfig<CMonsterRefreshConfig>.ReLoadConfigData();

		SingletonConfig<CMonsterEventConfig>.ReLoadConfigData();

		SingletonConfig<CPushInformationConfig>.ReLoadConfigData();

		SingletonConfig<CBackAwardConfig>.ReLoadConfigData();

		SingletonConfig<CActivityLottery>.ReLoadConfigData();

		SingletonConfig<CRedPacketConfig>.ReLoadConfigData();

		SingletonConfig<CTitleRightExtentionConfig>.ReLoadConfigData();

		// Last reload in the sequence; the method returns once this call returns.
		SingletonConfig<CAuctionsConfig>.ReLoadConfigData();
	}

	/// <summary>
	/// The archive is written inside the folder it packs, so the loop must skip the archive itself.
	/// Source files are removed as they are packed, so a second run finds only files added since.
	/// </summary>
	public static void CompressZIPConfigData()
	{
		// Resolved under Application.dataPath, so the folder is relative to wherever Unity places
		// the data path.
		string configFileDirectory = Application.dataPath + "/StreamingAssets/Config/";

		System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(configFileDirectory);

		// A missing folder ends the method before any archive is created or any file deleted.
		if(d.Exists == false)
		{
			return;
		}

		// This guarantees a trailing separator on the folder path. It only appends when the last
		// character is neither the platform separator nor the alternate separator.
		if(configFileDirectory[configFileDirectory.Length - 1] != System.IO.Path.DirectorySeparatorChar && configFileDirectory[configFileDirectory.Length - 1] != System.IO.Path.AltDirectorySeparatorChar)
		{
			configFileDirectory += System.IO.Path.DirectorySeparatorChar;
		}

		string configFilePath = Application.dataPath + "/StreamingAssets/Config/Config.zip";

		// Drops any previous archive so the new one starts empty; File.Delete does not throw when
		// the file is absent, so the first run also works.
		System.IO.File.Delete(configFilePath);

		// The zip stream is nested inside the file stream, so it is disposed first and finishes
		// the archive before the file is closed.
		using(System.IO.FileStream fs = System.IO.File.Create(configFilePath))
		{
			using(ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(fs))
			{
				// 配置文件加密
				zipStream.Password = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(CSDKInterface.LTHD_GetZipEncode());

				// Returns both files and subdirectories of the top folder only, without recursing,
				// which is why directories are filtered next.
				string[] filenames = System.IO.Directory.GetFileSystemEntries(configFileDirectory);

				foreach(string file in filenames)
				{
					// Subfolders are neither packed nor deleted.
					if(System.IO.Directory.Exists(file))
					{
						continue;
					}

					// Matches anywhere in the full path, so "Role.txt.meta" and any file under a
					// path containing ".meta" are skipped and kept on disk.
					if(file.Contains(".meta"))
					{
						continue;
					}

					// Keeps the archive currently being written out of itself. Any other path
					// containing "Config.zip" is skipped too.
					if(file.Contains("Config.zip"))
					{
						continue;
					}

					using(System.IO.FileStream streamReader = System.IO.File.OpenRead(file))
					{
						// The buffer is sized to the whole file, so each file is held entirely in
						// memory before it is written to the archive.
						byte[] buffer = new byte[streamReader.Length];
						streamReader.Read(buffer, 0, buffer.Length);

						// Keeps only the part after the last "/". For example,
						// ".../Config/Role.txt" becomes "Role.txt", so every entry sits at the
						// archive root. With no "/", LastIndexOf gives -1, the start index becomes
						// 0, and the whole path is used.
						string fileName = file.Substring(file.LastIndexOf("/") + 1);

						ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(fileName);
						
						// Stamps the entry with the packing time, not the source file's
						// modification time.
						entry.DateTime = System.DateTime.Now;
						
						// Taken from the stream before it is closed on the next line.
						entry.Size = streamReader.Length;
						
						// Safe to close early because the bytes are already in the buffer; this
						// releases the read handle before the file is deleted below.
						streamReader.Close();
						
						// Starts a new entry in the archive; the data written next belongs to it.
						zipStream.PutNextEntry(entry);
						
						zipStream.Write(buffer, 0, buffer.Length);
					}

					// Runs outside the read block, so the file is no longer open when it is
					// deleted. A file is removed only after its bytes were handed to the zip
					// stream; an exception before this point leaves it on disk.
					System.IO.File.Delete(file);
				}
			}
		}
	}
}
