/*
 * Holds one skill-effect row: 50 values that describe a skill, from targeting and range to
 * lighting, sound and display text. Init fills every field from a parsed CSV row in one pass by a
 * running column index, and the getters return the values; nothing else writes them. Call Init
 * first; before it, all numbers are 0 and all strings are empty.
 */
using System;

/// <summary>
/// The fields are declared with all strings last, but the properties and the columns put the name
/// and description right after the ID; the column order in Init is the one that counts.
/// </summary>
public class CWuSkillEffectUnitConfig
{
	private int m_nID;
	private int m_nType;
	private int m_nOperateType;
	private int m_nTarget;
	private int m_nDistance;
	private int m_nRangeType;
	private int m_nAngle;
	private int m_nRadius;
	private int m_nDamageTimes;
	private int m_nDamageType;
	/// <summary>
	/// The five effect slots are read from columns 12 to 16. The class treats them all alike and
	/// gives none a fixed meaning.
	/// </summary>
	private int m_nEffect1;
	private int m_nEffect2;
	private int m_nEffect3;
	private int m_nEffect4;
	private int m_nEffect5;
	private int m_nCDTime;
	private int m_nMagicLight;
	private int m_nAttackLight;
	private int m_nUnderAttackLight;
	private int m_nShakeScreen;
	private int m_nFlagEffect;
	private int m_nTrajectoryNo;
	private int m_nAreaNo;
	private int m_nArmySkillFlag;
	private int m_nMagicLightAtRole;
	private int m_nArmyActionFlag;
	private int m_nCritAddtion;
	private int m_nCancelAct;
	private int m_nSkillRangeEffect;
	private int m_nSkillRangeEffectScale;
	private int m_nEffectPower;
	private int m_nHoverTime;
	private int m_nSkillAim;
	private int m_nSpecialAttack;
	private int m_nSpecialType;
	private int m_nSpecialEffects1;
	private int m_nSpecialEffects2;
	private int m_nSpecialDamage;
	private int m_nSkillAlarm;
	private int m_nForce;
	private int m_nIcon;
	private int m_nShapeshift;
	private int m_nTransformVisual;
	private int m_nRoleSize;
	private int m_nCureFlag;
	private int m_nSkillSound;
	/// <summary>
	/// The string fields start as empty strings, so a getter called before Init returns an empty
	/// string rather than null.
	/// </summary>
	private string m_strName = string.Empty;
	private string m_strDes = string.Empty;
	private string m_strUIEffect = string.Empty;
	private string m_strWordColor = string.Empty;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public string strName
	{
		get
		{
			return this.m_strName;
		}
	}
	public string strDes
	{
		get
		{
			return this.m_strDes;
		}
	}
	public int nType
	{
		get
		{
			return this.m_nType;
		}
	}
	public int nOperateType
	{
		get
		{
			return this.m_nOperateType;
		}
	}
	public int nTarget
	{
		get
		{
			return this.m_nTarget;
		}
	}
	public int nDistance
	{
		get
		{
			return this.m_nDistance;
		}
	}
	public int nRangeType
	{
		get
		{
			return this.m_nRangeType;
		}
	}
	public int nAngle
	{
		get
		{
			return this.m_nAngle;
		}
	}
	public int nRadius
	{
		get
		{
			return this.m_nRadius;
		}
	}
	public int nDamageTimes
	{
		get
		{
			return this.m_nDamageTimes;
		}
	}
	public int nDamageType
	{
		get
		{
			return this.m_nDamageType;
		}
	}
	public int nEffect1
	{
		get
		{
			return this.m_nEffect1;
		}
	}
	public int nEffect2
	{
		get
		{
			return this.m_nEffect2;
		}
	}
	public int nEffect3
	{
		get
		{
			return this.m_nEffect3;
		}
	}
	public int nEffect4
	{
		get
		{
			return this.m_nEffect4;
		}
	}
	public int nEffect5
	{
		get
		{
			return this.m_nEffect5;
		}
	}
	public int nCDTime
	{
		get
		{
			return this.m_nCDTime;
		}
	}
	public int nMagicLight
	{
		get
		{
			return this.m_nMagicLight;
		}
	}
	public int nAttackLight
	{
		get
		{
			return this.m_nAttackLight;
		}
	}
	public int nUnderAttackLight
	{
		get
		{
			return this.m_nUnderAttackLight;
		}
	}
	public int nShakeScreen
	{
		get
		{
			return this.m_nShakeScreen;
		}
	}
	public int nFlagEffect
	{
		get
		{
			return this.m_nFlagEffect;
		}
	}
	public int nTrajectoryNo
	{
		get
		{
			return this.m_nTrajectoryNo;
		}
	}
	public int nAreaNo
	{
		get
		{
			return this.m_nAreaNo;
		}
	}
	public int nArmySkillFlag
	{
		get
		{
			return this.m_nArmySkillFlag;
		}
	}
	public int nMagicLightAtRole
	{
		get
		{
			return this.m_nMagicLightAtRole;
		}
	}
	public int nArmyActionFlag
	{
		get
		{
			return this.m_nArmyActionFlag;
		}
	}
	public int nCritAddtion
	{
		get
		{
			return this.m_nCritAddtion;
		}
	}
	public int nCancelAct
	{
		get
		{
			return this.m_nCancelAct;
		}
	}
	public int nSkillRangeEffect
	{
		get
		{
			return this.m_nSkillRangeEffect;
		}
	}
	public int nSkillRangeEffectScale
	{
		get
		{
			return this.m_nSkillRangeEffectScale;
		}
	}
	public int nEffectPower
	{
		get
		{
			return this.m_nEffectPower;
		}
	}
	public int nHoverTime
	{
		get
		{
			return this.m_nHoverTime;
		}
	}
	public int nSkillAim
	{
		get
		{
			return this.m_nSkillAim;
		}
	}
	public int nSpecialAttack
	{
		get
		{
			return this.m_nSpecialAttack;
		}
	}
	public int nSpecialType
	{
		get
		{
			return this.m_nSpecialType;
		}
	}
	public int nSpecialEffects1
	{
		get
		{
			return this.m_nSpecialEffects1;
		}
	}
	public int nSpecialEffects2
	{
		get
		{
			return this.m_nSpecialEffects2;
		}
	}
	public int nSpecialDamage
	{
		get
		{
			return this.m_nSpecialDamage;
		}
	}
	public int nSkillAlarm
	{
		get
		{
			return this.m_nSkillAlarm;
		}
	}
	public int nForce
	{
		get
		{
			return this.m_nForce;
		}
	}
	public int nIcon
	{
		get
		{
			return this.m_nIcon;
		}
	}
	public int nShapeshift
	{
		get
		{
			return this.m_nShapeshift;
		}
	}
	public int nTransformVisual
	{
		get
		{
			return this.m_nTransformVisual;
		}
	}
	public int nRoleSize
	{
		get
		{
			return this.m_nRoleSize;
		}
	}
	public int nCureFlag
	{
		get
		{
			return this.m_nCureFlag;
		}
	}
	public int nSkillSound
	{
		get
		{
			return this.m_nSkillSound;
		}
	}
	public string strUIEffect
	{
		get
		{
			return this.m_strUIEffect;
		}
	}
	public string strWordColor
	{
		get
		{
			return this.m_strWordColor;
		}
	}
	/// <summary>
	/// Reads 50 columns, 0 to 49, by a running index. Each read's place in this sequence is its
	/// column, so inserting, removing or swapping one line shifts every later value into the wrong
	/// field.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		// The name and description are columns 1 and 2, placed before the integer run that starts
		// with the type at column 3.
		this.m_strName = td.GetValue(nIndex++);
		this.m_strDes = td.GetValue(nIndex++);
		this.m_nType = td.GetValueI(nIndex++);
		this.m_nOperateType = td.GetValueI(nIndex++);
		this.m_nTarget = td.GetValueI(nIndex++);
		this.m_nDistance = td.GetValueI(nIndex++);
		this.m_nRangeType = td.GetValueI(nIndex++);
		this.m_nAngle = td.GetValueI(nIndex++);
		this.m_nRadius = td.GetValueI(nIndex++);
		// The damage count is column 10 and the damage type column 11. The type is kept as a plain
		// int, not as DAMAGE_TYPE, so comparing it with that enum needs a cast.
		this.m_nDamageTimes = td.GetValueI(nIndex++);
		this.m_nDamageType = td.GetValueI(nIndex++);
		this.m_nEffect1 = td.GetValueI(nIndex++);
		this.m_nEffect2 = td.GetValueI(nIndex++);
		this.m_nEffect3 = td.GetValueI(nIndex++);
		this.m_nEffect4 = td.GetValueI(nIndex++);
		this.m_nEffect5 = td.GetValueI(nIndex++);
		this.m_nCDTime = td.GetValueI(nIndex++);
		this.m_nMagicLight = td.GetValueI(nIndex++);
		this.m_nAttackLight = td.GetValueI(nIndex++);
		this.m_nUnderAttackLight = td.GetValueI(nIndex++);
		this.m_nShakeScreen = td.GetValueI(nIndex++);
		this.m_nFlagEffect = td.GetValueI(nIndex++);
		this.m_nTrajectoryNo = td.GetValueI(nIndex++);
		this.m_nAreaNo = td.GetValueI(nIndex++);
		this.m_nArmySkillFlag = td.GetValueI(nIndex++);
		this.m_nMagicLightAtRole = td.GetValueI(nIndex++);
		this.m_nArmyActionFlag = td.GetValueI(nIndex++);
		this.m_nCritAddtion = td.GetValueI(nIndex++);
		this.m_nCancelAct = td.GetValueI(nIndex++);
		this.m_nSkillRangeEffect = td.GetValueI(nIndex++);
		this.m_nSkillRangeEffectScale = td.GetValueI(nIndex++);
		this.m_nEffectPower = td.GetValueI(nIndex++);
		this.m_nHoverTime = td.GetValueI(nIndex++);
		this.m_nSkillAim = td.GetValueI(nIndex++);
		this.m_nSpecialAttack = td.GetValueI(nIndex++);
		this.m_nSpecialType = td.GetValueI(nIndex++);
		this.m_nSpecialEffects1 = td.GetValueI(nIndex++);
		this.m_nSpecialEffects2 = td.GetValueI(nIndex++);
		this.m_nSpecialDamage = td.GetValueI(nIndex++);
		this.m_nSkillAlarm = td.GetValueI(nIndex++);
		// nForce is column 41 and the icon column 42; the shapeshift, transform visual, role size,
		// cure flag and sound columns follow, up to 47.
		this.m_nForce = td.GetValueI(nIndex++);
		this.m_nIcon = td.GetValueI(nIndex++);
		this.m_nShapeshift = td.GetValueI(nIndex++);
		this.m_nTransformVisual = td.GetValueI(nIndex++);
		this.m_nRoleSize = td.GetValueI(nIndex++);
		this.m_nCureFlag = td.GetValueI(nIndex++);
		this.m_nSkillSound = td.GetValueI(nIndex++);
		// The two remaining strings, UI effect and word color, are the last columns, 48 and 49;
		// both are kept as read.
		this.m_strUIEffect = td.GetValue(nIndex++);
		this.m_strWordColor = td.GetValue(nIndex++);
		// This runs after all reads and touches only the description: each backslash followed by n
		// becomes a newline, so hit\nstun shows on two lines. The name, UI effect and word color
		// keep any such pair as literal text.
		this.m_strDes = this.m_strDes.Replace("\\n", "\n");
	}

	// Damage types of a skill effect (nDamageType): 1 physical, 2 magic, 3 ignoring defence, as
	// CFightAmbitSkill compares them.
	public enum DAMAGE_TYPE
	{
		/// <summary>
		/// The values are set explicitly because they must match the raw integers read from the
		/// table; renumbering them would change which rows count as each type.
		/// </summary>
		DAMAGE_TYPE_PHYSICAL = 1,
		DAMAGE_TYPE_MAGIC = 2,
		DAMAGE_TYPE_REAL = 3,
	}

	// Skill kind (nType) of a heal; the code gives no number: the one after CFightSkillEffect's
	// SKILL_TYPE_* (1-8).
	public enum SKILL_TYPE
	{
		/// <summary>
		/// This is the only member, and its value is fixed at 9 for the same reason: it must match
		/// the integer stored in the row.
		/// </summary>
		SKILL_TYPE_RECOVERY3 = 9,
	}
}
