//----------------------------------
// GameLogic
//----------------------------------
public class CFightRoleUnitData
{
	/// <summary>
	/// Side codes named for the own side (1) and the enemy side (2).
	/// </summary>
	public static int ROLE_FRONT_SELF = 1;
	public static int ROLE_FRONT_ENEMY = 2;

	/// <summary>
	/// Clone copies the side value unchanged, so a clone stays on the same side.
	/// </summary>
	public int roleFront;
	public long playerID;
	public string playerName = string.Empty;
	public int playerLookface;
	public int playerLevel;
	public int power;
	public long roleID;
	/// <summary>
	/// Id of an owning role. Any positive value makes IsAttendant true, and Clone always resets it
	/// to 0.
	/// </summary>
	public long ownerRoleID;
	public int roleTypeID;
	public int roleSkinID;
	public int star;
	public int rank;
	public int monsterTypeID;
	public int x;
	public int y;
	public int z;
	public int direction;
	public int step;
	public int level;
	public int life;
	public int maxLife;
	public int lifeRecovery;
	public int physicalAttack;
	public int magicAttack;
	public int physicalDefend;
	public int magicDefend;
	public int attackSpeed;
	public int moveSpeed;
	public int attackRange;
	public int visionRange;
	public int pursueRange;
	public int crit;
	public int critDamage;
	public int hit;
	public int dodge;
	public int physicalPenetration;
	public int magicPenetration;
	public int physicalVampire;
	public int magicVampire;
	public int critDamageProtective;
	public int resistPhysicalPenetration;
	public int resistMagicPenetration;
	public int physicalRebound;
	public int magicRebound;
	public int resistCrit;
	public int skillID1;
	public int skillID2;
	public int skillID3;
	public int ambitSkillID1;
	public int ambitSkillID2;
	public int ambitSkillID3;
	public int ambitSkillID4;
	public int attendantTypeID;
	public int attendantLevel;
	public int attendantStar;
	public int scale;
	public int skillCDAddtion;
	public int bodySize;
	public int intitate;
	public int createType;
	public int markID;
	public int hideInfo;
	public int randomData;
	public int attendantAttackMoveSpeed;
	public int attendantCallBackMoveSpeed;
	public int attendantCallBackRange;
	/// <summary>
	/// Positive values here and in callRoleSkillID make IsCallRole true.
	/// </summary>
	public long callRoleID;
	public int callRoleSkillID;
	public int intitateIndex;
	
	/// <summary>
	/// True only when both callRoleID and callRoleSkillID are above 0. For example, role 7 with
	/// skill 0 is not a call role.
	/// </summary>
	public bool IsCallRole()
	{
		if(callRoleID > 0 && callRoleSkillID > 0)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Any ownerRoleID above 0 marks an attendant; 0 or a negative id does not.
	/// </summary>
	public bool IsAttendant()
	{
		if(ownerRoleID > 0)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Builds a new object field by field. Every field is copied except ownerRoleID, so a clone
	/// never counts as an attendant. playerName is shared as the same immutable string, and all
	/// other fields are value types.
	/// </summary>
	public CFightRoleUnitData Clone()
	{
		CFightRoleUnitData clone = new CFightRoleUnitData();
		clone.roleFront = roleFront;
		clone.playerID = playerID;
		clone.playerName = playerName;
		clone.playerLookface = playerLookface;
		clone.playerLevel = playerLevel;
		clone.power = power;
		clone.roleID = roleID;
		clone.ownerRoleID = 0;
		clone.roleTypeID = roleTypeID;
		clone.roleSkinID = roleSkinID;
		clone.star = star;
		clone.rank = rank;
		clone.monsterTypeID = monsterTypeID;
		// Position and facing are copied as plain ints, so moving the clone leaves the source
		// where it was.
		clone.x = x;
		clone.y = y;
		clone.z = z;
		clone.direction = direction;
		clone.step = step;
		clone.level = level;
		clone.life = life;
		clone.maxLife = maxLife;
		clone.lifeRecovery = lifeRecovery;
		clone.physicalAttack = physicalAttack;
		clone.magicAttack = magicAttack;
		clone.physicalDefend = physicalDefend;
		clone.magicDefend = magicDefend;
		clone.attackSpeed = attackSpeed;
		clone.moveSpeed = moveSpeed;
		clone.attackRange = attackRange;
		clone.visionRange = visionRange;
		clone.pursueRange = pursueRange;
		clone.crit = crit;
		clone.critDamage = critDamage;
		clone.hit = hit;
		clone.dodge = dodge;
		clone.physicalPenetration = physicalPenetration;
		clone.magicPenetration = magicPenetration;
		clone.physicalVampire = physicalVampire;
		clone.magicVampire = magicVampire;
		clone.critDamageProtective = critDamageProtective;
		clone.resistPhysicalPenetration = resistPhysicalPenetration;
		clone.resistMagicPenetration = resistMagicPenetration;
		clone.physicalRebound = physicalRebound;
		clone.magicRebound = magicRebound;
		clone.resistCrit = resistCrit;
		clone.skillID1 = skillID1;
		clone.skillID2 = skillID2;
		clone.skillID3 = skillID3;
		clone.ambitSkillID1 = ambitSkillID1;
		clone.ambitSkillID2 = ambitSkillID2;
		clone.ambitSkillID3 = ambitSkillID3;
		clone.ambitSkillID4 = ambitSkillID4;
		clone.attendantTypeID = attendantTypeID;
		clone.attendantLevel = attendantLevel;
		clone.attendantStar = attendantStar;
		clone.scale = scale;
		clone.skillCDAddtion = skillCDAddtion;
		clone.bodySize = bodySize;
		clone.intitate = intitate;
		clone.createType = createType;
		clone.markID = markID;
		clone.hideInfo = hideInfo;
		clone.randomData = randomData;
		clone.attendantAttackMoveSpeed = attendantAttackMoveSpeed;
		clone.attendantCallBackMoveSpeed = attendantCallBackMoveSpeed;
		clone.attendantCallBackRange = attendantCallBackRange;
		// callRoleID and callRoleSkillID are copied, so a clone of a call role is still a call
		// role under IsCallRole.
		clone.callRoleID = callRoleID;
		clone.callRoleSkillID = callRoleSkillID;
		clone.intitateIndex = intitateIndex;
		return clone;
	}
}
