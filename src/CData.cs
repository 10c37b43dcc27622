/// <summary>
/// Gathers the client's per-domain data stores behind static properties, each returning the
/// instance held by Singleton&lt;T&gt; for its type, so callers reach them as CData.mail,
/// CData.arena and so on. Clear resets every one of these stores in a single pass, and OnTimer
/// forwards a periodic tick to the two stores that take one.
/// </summary>
internal class CData
{
	public static CSocialData social
	{
		get
		{
			return Singleton<CSocialData>.singleton;
		}
	}

	public static CFightData fight
	{
		get
		{
			return Singleton<CFightData>.singleton;
		}
	}

	public static CPlayerInfoData playerInfo
	{
		get
		{
			return Singleton<CPlayerInfoData>.singleton;
		}
	}

	public static CItemData item
	{
		get
		{
			return Singleton<CItemData>.singleton;
		}
	}

	public static CRoleData role
	{
		get
		{
			return Singleton<CRoleData>.singleton;
		}
	}

	public static CDuplicateData duplicate
	{
		get
		{
			return Singleton<CDuplicateData>.singleton;
		}
	}

	public static CMailData mail
	{
		get
		{
			return Singleton<CMailData>.singleton;
		}
	}

	public static CUserRelationData userRelation
	{
		get
		{
			return Singleton<CUserRelationData>.singleton;
		}
	}

	public static CRankData rankData
	{
		get
		{
			return Singleton<CRankData>.singleton;
		}
	}

	public static CTaskData taskData
	{
		get
		{
			return Singleton<CTaskData>.singleton;
		}
	}

	public static CBuyData buyData
	{
		get
		{
			return Singleton<CBuyData>.singleton;
		}
	}

	public static CWorldMonsterData worldMonster
	{
		get
		{
			return Singleton<CWorldMonsterData>.singleton;
		}
	}

	public static CGuiZhenData guiZhen
	{
		get
		{
			return Singleton<CGuiZhenData>.singleton;
		}
	}

	public static CLastArenaFailData lastArenaFail
	{
		get
		{
			return Singleton<CLastArenaFailData>.singleton;
		}
	}

	public static CArenaData arena
	{
		get
		{
			return Singleton<CArenaData>.singleton;
		}
	}

	public static CActiveData active
	{
		get
		{
			return Singleton<CActiveData>.singleton;
		}
	}

	public static CCorpsData corps
	{
		get
		{
			return Singleton<CCorpsData>.singleton;
		}
	}

	public static CGuildWarData guildwar
	{
		get
		{
			return Singleton<CGuildWarData>.singleton;
		}
	}

	public static CCityInfoData cityInfo
	{
		get
		{
			return Singleton<CCityInfoData>.singleton;
		}
	}

	public static CShopData shop
	{
		get
		{
			return Singleton<CShopData>.singleton;
		}
	}

	public static CArtifactData artifact
	{
		get
		{
			return Singleton<CArtifactData>.singleton;
		}
	}

	public static CWorldTourData worldTour
	{
		get
		{
			return Singleton<CWorldTourData>.singleton;
		}
	}

	public static CMountData mount
	{
		get
		{
			return Singleton<CMountData>.singleton;
		}
	}

	public static CMartialArtsData martialArts
	{
		get
		{
			return Singleton<CMartialArtsData>.singleton;
		}
	}

	public static CPhalanxData phalanx
	{
		get
		{
			return Singleton<CPhalanxData>.singleton;
		}
	}

	/// <summary>
	/// Resets all 25 stores exposed above. A store added as a new property stays populated across
	/// resets unless a matching Clear call is added here. The flag is passed on only to playerInfo,
	/// so that is the one store whose reset can differ depending on it.
	/// </summary>
	public static void Clear(bool bReLoginServer)
	{
		social.Clear();
		fight.Clear();
		playerInfo.Clear(bReLoginServer);
		item.Clear();
		role.Clear();
		duplicate.Clear();
		mail.Clear();
		userRelation.Clear();
		rankData.Clear();
		// Unlike the other stores, task data always receives a fixed true here, whatever
		// bReLoginServer is.
		taskData.Clear(true);
		arena.Clear();
		active.Clear();
		corps.Clear();
		guildwar.Clear();
		cityInfo.Clear();
		shop.Clear();
		artifact.Clear();
		worldTour.Clear();
		mount.Clear();
		martialArts.Clear();
		buyData.Clear();
		phalanx.Clear();
		worldMonster.Clear();
		guiZhen.Clear();
		lastArenaFail.Clear();
	}

	/// <summary>
	/// Only playerInfo and role receive this tick, with playerInfo first. Other stores get no tick
	/// through this method, so any store needing periodic work must be added here.
	/// </summary>
	public static void OnTimer()
	{
		playerInfo.OnTimer();
		role.OnTimer();
	}
}
