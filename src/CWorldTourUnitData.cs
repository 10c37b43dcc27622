/*
 * Describes one tour slot held by a player: who sits there and where the slot is drawn. Init reads
 * the slot's scale and position from the tour config by id, so id must be set first. Clone gives a
 * separate copy.
 */
using UnityEngine;
using Network;

/// <summary>
/// 巡游英雄占坑数据
/// </summary>
public class CWorldTourUnitData
{
    public long playerID = 0;                       //玩家ID
    public int vip = 0;                             //玩家VIP
    public string playerName = string.Empty;        //玩家姓名
    public int roleTypeID = 0;                      //角色类型
    public int roleSkinID = 0;                      //角色皮肤
    public int id = 0;                              //坑的TAG
    public Vector3 pos = Vector3.zero;              //坑的坐标
    public float scale = 0.0f;                      //坑的缩放

    public void Init()
    {
        CWorldTourUnitConfig posConfig = CConfig.WorldTour.GetData(id);
        if(posConfig != null)
        {
            // Config values are in thousandths, so 1500 becomes a scale of 1.5; if no config
            // exists, pos and scale keep their earlier values.
            scale = posConfig.nScale * 0.001f;
            pos = new Vector3(posConfig.nPosX * 0.001f, posConfig.nPosY * 0.001f, posConfig.nPosZ * 0.001f);
        }
    }

    public bool IsEmpty()
    {
        // A playerID of zero or below marks the slot as free.
        return playerID <= 0 ? true : false;
    }

    public CWorldTourUnitData Clone()
    {
        CWorldTourUnitData other = new CWorldTourUnitData();
        other.playerID = playerID;
        other.vip = vip;
        other.roleTypeID = roleTypeID;
        other.roleSkinID = roleSkinID;
        other.playerName = playerName;
        other.id = id;
        other.scale = scale;
        other.pos.x = pos.x;
        other.pos.y = pos.y;
        other.pos.z = pos.z;

        return other;
    }
}
