/*
 * Collects one role's fight stats and seven strings of roll results. AppendRandom adds each roll's
 * digits to the string picked by randomType. GetInfo joins the seven strings with '|' behind a
 * '#97,roleID,' header, and Clone makes a field-by-field copy.
 */
using System;


//----------------------------------
// GameLogic
//----------------------------------
public class CFightSubmitUnitData
{
    public long playerID;
    public long roleID;
    public int damage;
    public int getDamage;
    public int life;
    public byte step;
    public int maxLife;
    public int physicalAttack;
    public int magicAttack;
    public int physicalDefend;
    public int magicDefend;
    public int moveSpeed;
    public int crit;
    public int critDamage;
    public int randomData;
    public string attackInfo = string.Empty;
    public string skillAttackInfo = string.Empty;
    public string hitDodgeInfo = string.Empty;
    public string statusInfo = string.Empty;
    public string attendantHitInfo = string.Empty;
    public string attendantUnderAttackInfo = string.Empty;
    public string ambitSkillInfo = string.Empty;

    /// <summary>
    /// randomType 1 to 7 picks the string, and other types are ignored. For example,
    /// AppendRandom(1, 1) then AppendRandom(1, 0) makes attackInfo "10".
    /// </summary>
    public void AppendRandom(int randomType, int random)
    {
        if (randomType == 1)
        {
            // random.ToString() is appended whole, so a value of 10 or more adds several
            // characters.
            attackInfo += random.ToString();
        }
        else if (randomType == 2)
        {
            skillAttackInfo += random.ToString();
        }
        else if (randomType == 3)
        {
            hitDodgeInfo += random.ToString();
        }
        else if (randomType == 4)
        {
            statusInfo += random.ToString();
        }
        else if (randomType == 5)
        {
            attendantHitInfo += random.ToString();
        }
        else if (randomType == 6)
        {
            attendantUnderAttackInfo += random.ToString();
        }
        else if (randomType == 7)
        {
            ambitSkillInfo += random.ToString();
        }
    }

    public string GetInfo()
    {
        // For example, roleID 5 with attackInfo "10" and the rest empty gives "#97,5,10||||||":
        // seven segments always give six '|'.
        String strRet = "#" + 97 + "," + roleID.ToString() + ","
             + attackInfo + "|" + skillAttackInfo + "|" + hitDodgeInfo + "|" + statusInfo + "|" + attendantHitInfo + "|" + attendantUnderAttackInfo + "|" + ambitSkillInfo;
        return strRet;
    }
    /// <summary>
    /// String fields point to the same immutable strings, and a later AppendRandom on either object
    /// builds a new string, so the two objects do not affect each other.
    /// </summary>
    public CFightSubmitUnitData Clone()
    {
        // Every field is copied, including all seven roll groups.
        CFightSubmitUnitData clone = new CFightSubmitUnitData
        {
            playerID = playerID,
            roleID = roleID,
            damage = damage,
            getDamage = getDamage,
            life = life,
            step = step,
            maxLife = maxLife,
            physicalAttack = physicalAttack,
            magicAttack = magicAttack,
            physicalDefend = physicalDefend,
            magicDefend = magicDefend,
            moveSpeed = moveSpeed,
            crit = crit,
            critDamage = critDamage,
            attackInfo = attackInfo,
            skillAttackInfo = skillAttackInfo,
            hitDodgeInfo = hitDodgeInfo,
            statusInfo = statusInfo,
            attendantHitInfo = attendantHitInfo,
            attendantUnderAttackInfo = attendantUnderAttackInfo,
            ambitSkillInfo = ambitSkillInfo,
            randomData = randomData
        };
        return clone;
    }
}
