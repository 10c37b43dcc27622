/*
 * Holds one row of a role motion timing table. Init reads integer columns from a parsed CSV row by
 * position into private fields, and read-only properties return them unchanged. The row covers
 * three basic attack stages and three skill attacks, each skill attack with five time/ratio pairs
 * plus a total. It ends with a set of show, combo, shadow and effect values. Init must be called
 * before any property is read; until then every field keeps its default of zero. No value is
 * converted or checked here, so units and ranges are whatever the table holds.
 */
using System.Security.Cryptography;

//人物动作数据  数据结构
public class CRoleMotionTimeUnitConfig
{
	//ID
	 private int m_nID;
	//A1攻击命中阶段（命中时间）
	 private int m_nAttackHit1;
	//A1攻击晃动阶段（受击硬直时间）
	 private int m_nAttackShake1;
	//A1攻击取消阶段（后摇提前衔接时间）
	 private int m_nAttackCancel1;
	//A1攻击结束阶段 （动作结束时间）
	 private int m_nAttackOver1;
	//A2攻击命中阶段（命中时间）
	 private int m_nAttackHit2;
	//A2攻击晃动阶段（受击硬直时间）
	 private int m_nAttackShake2;
	//A2攻击取消阶段（后摇提前衔接时间）
	 private int m_nAttackCancel2;
	//A2攻击结束阶段 （动作结束时间）
	 private int m_nAttackOver2;
	//A3攻击命中阶段（命中时间）
	 private int m_nAttackHit3;
	//A3攻击晃动阶段（受击硬直时间）
	 private int m_nAttackShake3;
	//A3攻击取消阶段（后摇提前衔接时间）
	 private int m_nAttackCancel3;
	//A3攻击结束阶段 （动作结束时间）
	 private int m_nAttackOver3;
	//技能吾攻击1命中时间
	 private int m_nSkillAttackHit11;
	//技能吾攻击1晃动时间
	 private int m_nSkillAttackHit12;
	//技能吾攻击1硬直时间
	 private int m_nSkillAttackHit13;
	//技能吾攻击1结束攻击
	 private int m_nSkillAttackHit14;
	//技能伍攻击1结束硬直
	 private int m_nSkillAttackHit15;
	//技能吾攻击1命中时间比例
	 private int m_nSkillAttackShake11;
	//技能吾攻击1晃动时间比例
	 private int m_nSkillAttackShake12;
	//技能吾攻击1硬直时间比例
	 private int m_nSkillAttackShake13;
	//技能吾攻击1结束攻击比例
	 private int m_nSkillAttackShake14;
	//技能吾攻击1结束硬直比例
	 private int m_nSkillAttackShake15;
	//技能吾攻击1总时间
	 private int m_nSkillAttackOver1;
	//技能吾攻击2命中时间
	 private int m_nSkillAttackHit21;
	//技能吾攻击2晃动时间
	 private int m_nSkillAttackHit22;
	//技能吾攻击2硬直时间
	 private int m_nSkillAttackHit23;
	//技能吾攻击2结束攻击
	 private int m_nSkillAttackHit24;
	//技能吾攻击2结束硬直
	 private int m_nSkillAttackHit25;
	//技能吾攻击2命中时间比例
	 private int m_nSkillAttackShake21;
	//技能吾攻击2晃动时间比例
	 private int m_nSkillAttackShake22;
	//技能吾攻击2硬直时间比例
	 private int m_nSkillAttackShake23;
	//技能吾攻击2结束攻击比例
	 private int m_nSkillAttackShake24;
	//技能吾攻击2结束硬直比例
	 private int m_nSkillAttackShake25;
	//技能吾攻击2总时间
	 private int m_nSkillAttackOver2;
	//技能吾攻击3命中时间
	 private int m_nSkillAttackHit31;
	//技能吾攻击3晃动时间
	 private int m_nSkillAttackHit32;
	//技能吾攻击3硬直时间
	 private int m_nSkillAttackHit33;
	//技能吾攻击3结束攻击
	 private int m_nSkillAttackHit34;
	//技能吾攻击3结束硬直
	 private int m_nSkillAttackHit35;
	//技能吾攻击3命中时间比例
	 private int m_nSkillAttackShake31;
	//技能吾攻击3晃动时间比例
	 private int m_nSkillAttackShake32;
	//技能吾攻击3硬直时间比例
	 private int m_nSkillAttackShake33;
	//技能吾攻击3结束攻击比例
	 private int m_nSkillAttackShake34;
	//技能吾攻击3结束硬直比例
	 private int m_nSkillAttackShake35;
	//技能吾攻击3总时间
	 private int m_nSkillAttackOver3;
	//受击时间
	 private int m_nUnderAttack;
	//起始动作时间
	 private int m_nOpenShow;
	//转职转生攻击后间隔时间
	 private int m_nAttackInterval;
	//大招连击播放间隔
	 private int m_nCombo;
	//大招蓄力时间
	 private int m_nMeaningTime;
	//自由动作序列时间
	 private int m_nFreeMotionTime;
	//自由动作序列特效
	 private int m_nFreeMotionEffect;
	//起始动作特效
	 private int m_nOpenShowEffect;
	//跳跃隐藏影子时间
	 private int m_nJumpHideShadowTime;
	//起始动作影子显示持续时间
	 private int m_nOpenShowShadowTime;
	 
	/// <summary>
	/// The constructor sets nothing; an instance only holds data after Init has filled it from a
	/// row.
	/// </summary>
	public CRoleMotionTimeUnitConfig()
	{
	}
    /// <summary>
    /// Identifies the row and is read from column 0 by Init. Properties here only return the stored
    /// field and have no setters, so Init is the only place a value can change.
    /// </summary>
    public int nID
	{
		 get
		 {
		 		return m_nID;
		 }		 
	}
    //A1攻击命中阶段（命中时间）
    public int nAttackHit1
	{
		 get
		 {
		 		return m_nAttackHit1;
		 }		 
	}
    //A1攻击晃动阶段（受击硬直时间）
    public int nAttackShake1
	{
		 get
		 {
		 		return m_nAttackShake1;
		 }		 
	}
    //A1攻击取消阶段（后摇提前衔接时间）
    public int nAttackCancel1
	{
		 get
		 {
		 		return m_nAttackCancel1;
		 }		 
	}
    //A1攻击结束阶段 （动作结束时间）
    public int nAttackOver1
	{
		 get
		 {
		 		return m_nAttackOver1;
		 }		 
	}
    //A2攻击命中阶段（命中时间）
    public int nAttackHit2
	{
		 get
		 {
		 		return m_nAttackHit2;
		 }		 
	}
    //A2攻击晃动阶段（受击硬直时间）
    public int nAttackShake2
	{
		 get
		 {
		 		return m_nAttackShake2;
		 }		 
	}
    //A2攻击取消阶段（后摇提前衔接时间）
    public int nAttackCancel2
	{
		 get
		 {
		 		return m_nAttackCancel2;
		 }		 
	}
    //A2攻击结束阶段 （动作结束时间）
    public int nAttackOver2
	{
		 get
		 {
		 		return m_nAttackOver2;
		 }		 
	}
    //A3攻击命中阶段（命中时间）
    public int nAttackHit3
	{
		 get
		 {
		 		return m_nAttackHit3;
		 }		 
	}
    //A3攻击晃动阶段（受击硬直时间）
    public int nAttackShake3
	{
		 get
		 {
		 		return m_nAttackShake3;
		 }		 
	}
    //A3攻击取消阶段（后摇提前衔接时间）
    public int nAttackCancel3
	{
		 get
		 {
		 		return m_nAttackCancel3;
		 }		 
	}
    //A3攻击结束阶段 （动作结束时间）
    public int nAttackOver3
	{
		 get
		 {
		 		return m_nAttackOver3;
		 }		 
	}
    //技能吾攻击1命中时间
    public int nSkillAttackHit11
	{
		 // The Hit properties are declared before the Shake properties, but Init reads the two
		 // from alternating columns. Hit11 comes from column 13 and Shake11 from column 14.
		 get
		 {
		 		return m_nSkillAttackHit11;
		 }		 
	}
    //技能吾攻击1晃动时间
    public int nSkillAttackHit12
	{
		 get
		 {
		 		return m_nSkillAttackHit12;
		 }		 
	}
    //技能吾攻击1硬直时间
    public int nSkillAttackHit13
	{
		 get
		 {
		 		return m_nSkillAttackHit13;
		 }		 
	}
    //技能吾攻击1结束攻击
    public int nSkillAttackHit14
	{
		 get
		 {
		 		return m_nSkillAttackHit14;
		 }		 
	}
    //技能伍攻击1结束硬直
    public int nSkillAttackHit15
	{
		 get
		 {
		 		return m_nSkillAttackHit15;
		 }		 
	}
    //技能吾攻击1命中时间比例
    public int nSkillAttackShake11
	{
		 get
		 {
		 		return m_nSkillAttackShake11;
		 }		 
	}
    //技能吾攻击1晃动时间比例
    public int nSkillAttackShake12
	{
		 get
		 {
		 		return m_nSkillAttackShake12;
		 }		 
	}
    //技能吾攻击1硬直时间比例
    public int nSkillAttackShake13
	{
		 get
		 {
		 		return m_nSkillAttackShake13;
		 }		 
	}
    //技能吾攻击1结束攻击比例
    public int nSkillAttackShake14
	{
		 get
		 {
		 		return m_nSkillAttackShake14;
		 }		 
	}
    //技能吾攻击1结束硬直比例
    public int nSkillAttackShake15
	{
		 get
		 {
		 		return m_nSkillAttackShake15;
		 }		 
	}
    //技能吾攻击1总时间
    public int nSkillAttackOver1
	{
		 // Read from column 23, straight after the five time/ratio pairs of the first skill
		 // attack.
		 get
		 {
		 		return m_nSkillAttackOver1;
		 }		 
	}
    //技能吾攻击2命中时间
    public int nSkillAttackHit21
	{
		 get
		 {
		 		return m_nSkillAttackHit21;
		 }		 
	}
    //技能吾攻击2晃动时间
    public int nSkillAttackHit22
	{
		 get
		 {
		 		return m_nSkillAttackHit22;
		 }		 
	}
    //技能吾攻击2硬直时间
    public int nSkillAttackHit23
	{
		 get
		 {
		 		return m_nSkillAttackHit23;
		 }		 
	}
    //技能吾攻击2结束攻击
    public int nSkillAttackHit24
	{
		 get
		 {
		 		return m_nSkillAttackHit24;
		 }		 
	}
    //技能吾攻击2结束硬直
    public int nSkillAttackHit25
	{
		 get
		 {
		 		return m_nSkillAttackHit25;
		 }		 
	}
    //技能吾攻击2命中时间比例
    public int nSkillAttackShake21
	{
		 get
		 {
		 		return m_nSkillAttackShake21;
		 }		 
	}
    //技能吾攻击2晃动时间比例
    public int nSkillAttackShake22
	{
		 get
		 {
		 		return m_nSkillAttackShake22;
		 }		 
	}
    //技能吾攻击2硬直时间比例
    public int nSkillAttackShake23
	{
		 get
		 {
		 		return m_nSkillAttackShake23;
		 }		 
	}
    //技能吾攻击2结束攻击比例
    public int nSkillAttackShake24
	{
		 get
		 {
		 		return m_nSkillAttackShake24;
		 }		 
	}
    //技能吾攻击2结束硬直比例
    public int nSkillAttackShake25
	{
		 get
		 {
		 		return m_nSkillAttackShake25;
		 }		 
	}
    //技能吾攻击2总时间
    public int nSkillAttackOver2
	{
		 get
		 {
		 		return m_nSkillAttackOver2;
		 }		 
	}
    //技能吾攻击3命中时间
    public int nSkillAttackHit31
	{
		 get
		 {
		 		return m_nSkillAttackHit31;
		 }		 
	}
    //技能吾攻击3晃动时间
    public int nSkillAttackHit32
	{
		 get
		 {
		 		return m_nSkillAttackHit32;
		 }		 
	}
    //技能吾攻击3硬直时间
    public int nSkillAttackHit33
	{
		 get
		 {
		 		return m_nSkillAttackHit33;
		 }		 
	}
    //技能吾攻击3结束攻击
    public int nSkillAttackHit34
	{
		 get
		 {
		 		return m_nSkillAttackHit34;
		 }		 
	}
    //技能吾攻击3结束硬直
    public int nSkillAttackHit35
	{
		 get
		 {
		 		return m_nSkillAttackHit35;
		 }		 
	}
    //技能吾攻击3命中时间比例
    public int nSkillAttackShake31
	{
		 get
		 {
		 		return m_nSkillAttackShake31;
		 }		 
	}
    //技能吾攻击3晃动时间比例
    public int nSkillAttackShake32
	{
		 get
		 {
		 		return m_nSkillAttackShake32;
		 }		 
	}
    //技能吾攻击3硬直时间比例
    public int nSkillAttackShake33
	{
		 get
		 {
		 		return m_nSkillAttackShake33;
		 }		 
	}
    //技能吾攻击3结束攻击比例
    public int nSkillAttackShake34
	{
		 get
		 {
		 		return m_nSkillAttackShake34;
		 }		 
	}
    //技能吾攻击3结束硬直比例
    public int nSkillAttackShake35
	{
		 get
		 {
		 		return m_nSkillAttackShake35;
		 }		 
	}
    //技能吾攻击3总时间
    public int nSkillAttackOver3
	{
		 get
		 {
		 		return m_nSkillAttackOver3;
		 }		 
	}
    //受击时间
    public int nUnderAttack
	{
		 // Comes from column 57, after eleven columns that Init steps over without storing.
		 get
		 {
		 		return m_nUnderAttack;
		 }		 
	}
    //起始动作时间
    public int nOpenShow
	{
		 get
		 {
		 		return m_nOpenShow;
		 }		 
	}
    //转职转生攻击后间隔时间
    public int nAttackInterval
	{
		 get
		 {
		 		return m_nAttackInterval;
		 }		 
	}
    //大招连击播放间隔
    public int nCombo
	{
		 get
		 {
		 		return m_nCombo;
		 }		 
	}
    //大招蓄力时间
    public int nMeaningTime
	{
		 get
		 {
		 		return m_nMeaningTime;
		 }		 
	}
    //自由动作序列时间
    public int nFreeMotionTime
	{
		 get
		 {
		 		return m_nFreeMotionTime;
		 }		 
	}
    //自由动作序列特效
    public int nFreeMotionEffect
	{
		 get
		 {
		 		return m_nFreeMotionEffect;
		 }		 
	}
    //起始动作特效
    public int nOpenShowEffect
	{
		 get
		 {
		 		return m_nOpenShowEffect;
		 }		 
	}
    //跳跃隐藏影子时间
    public int nJumpHideShadowTime
	{
		 get
		 {
		 		return m_nJumpHideShadowTime;
		 }		 
	}
    //起始动作影子显示持续时间
    public int nOpenShowShadowTime
	{
		 get
		 {
		 		return m_nOpenShowShadowTime;
		 }		 
	}
	 
	/// <summary>
	/// Fills every field from td by walking a running column index upward from 0, so each
	/// assignment's column is fixed by its place in the sequence. Inserting, removing or reordering
	/// a line shifts every later field onto a different column, so the table's column layout and
	/// this order must change together. What GetValueI returns for an absent or non-numeric cell is
	/// decided inside CSVFileHelper; nothing here handles it.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{		
		// The post-increment in each call reads the current column and then advances. The first
		// read uses column 0 and the last read in this method uses column 66, so 67 columns are
		// consumed in all.
		int nIdx = 0;
                    	m_nID = td.GetValueI(nIdx++);
                    	// Columns 1 to 12 hold the three basic attacks in groups of four values:
                    	// hit, shake, cancel and over for A1, then A2, then A3.
                    	m_nAttackHit1 = td.GetValueI(nIdx++);
                    	m_nAttackShake1 = td.GetValueI(nIdx++);
                    	m_nAttackCancel1 = td.GetValueI(nIdx++);
                    	m_nAttackOver1 = td.GetValueI(nIdx++);
                    	m_nAttackHit2 = td.GetValueI(nIdx++);
                    	m_nAttackShake2 = td.GetValueI(nIdx++);
                    	m_nAttackCancel2 = td.GetValueI(nIdx++);
                    	m_nAttackOver2 = td.GetValueI(nIdx++);
                    	m_nAttackHit3 = td.GetValueI(nIdx++);
                    	m_nAttackShake3 = td.GetValueI(nIdx++);
                    	m_nAttackCancel3 = td.GetValueI(nIdx++);
                    	m_nAttackOver3 = td.GetValueI(nIdx++);
                    	// From here each skill attack takes eleven columns: five pairs that
                    	// alternate a Hit value with its matching Shake value, then the total. The
                    	// first skill attack uses columns 13 to 23, the second 24 to 34 and the
                    	// third 35 to 45.
                    	m_nSkillAttackHit11 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake11 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit12 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake12 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit13 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake13 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit14 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake14 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit15 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake15 = td.GetValueI(nIdx++);
                    	m_nSkillAttackOver1 = td.GetValueI(nIdx++);
                    	// The second skill attack starts at column 24 with the same alternating
                    	// pattern. An extra column anywhere in the first block would put every
                    	// value below it into the wrong field.
                    	m_nSkillAttackHit21 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake21 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit22 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake22 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit23 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake23 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit24 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake24 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit25 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake25 = td.GetValueI(nIdx++);
                    	m_nSkillAttackOver2 = td.GetValueI(nIdx++);
                    	// The third skill attack uses columns 35 to 45, ending with its total.
                    	m_nSkillAttackHit31 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake31 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit32 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake32 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit33 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake33 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit34 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake34 = td.GetValueI(nIdx++);
                    	m_nSkillAttackHit35 = td.GetValueI(nIdx++);
                    	m_nSkillAttackShake35 = td.GetValueI(nIdx++);
                    	m_nSkillAttackOver3 = td.GetValueI(nIdx++);
                    	// These eleven increments skip columns 46 to 56. The row still contains
                    	// them, but nothing is stored; they only keep the index aligned so the
                    	// next read lands on column 57.
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	nIdx++;
                    	// Columns 57 to 66 are read in field order: under attack, open show,
                    	// attack interval, combo, meaning time, free motion time and effect, open
                    	// show effect, jump shadow time, and open show shadow time.
                    	m_nUnderAttack = td.GetValueI(nIdx++);
                    	m_nOpenShow = td.GetValueI(nIdx++);
                    	m_nAttackInterval = td.GetValueI(nIdx++);
                    	m_nCombo = td.GetValueI(nIdx++);
                    	m_nMeaningTime = td.GetValueI(nIdx++);
                    	m_nFreeMotionTime = td.GetValueI(nIdx++);
                    	m_nFreeMotionEffect = td.GetValueI(nIdx++);
                    	m_nOpenShowEffect = td.GetValueI(nIdx++);
                    	m_nJumpHideShadowTime = td.GetValueI(nIdx++);
                    	// This is the last column read; any further columns in the row are
                    	// ignored.
                    	m_nOpenShowShadowTime = td.GetValueI(nIdx++);
	}
}
