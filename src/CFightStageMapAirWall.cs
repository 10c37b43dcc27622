/*
 * Builds the air walls of the current dungeon from CConfig.MapAirWall, looked up by
 * CData.fight.GetDuplicateID(). It places them under a container parented to the fight container
 * and lets callers show or hide a wall by its configured id. Config values are integers in
 * thousandths of a unit and are scaled by 0.001 when applied.
 */
using UnityEngine;
using System.Collections.Generic;

//地图空气墙
public class CFightStageMapAirWall
{
    #region Field
    //容器对象
    private GameObject m_mapAirWallContainer = null;
    //根据id获得空气墙
    private Dictionary<int, CFightMapAirWall> m_mapAirWallList = new Dictionary<int, CFightMapAirWall>();
    #endregion

    #region Function
    //初始化
    public void Init(GameObject fightContainer)
    {
        m_mapAirWallContainer = new GameObject();
        m_mapAirWallContainer.name = "mapAirWallContainer";
        m_mapAirWallContainer.transform.parent = fightContainer.transform;
        //根据副本ID获得空气墙列表
        List<CMapAirWallUnitConfig> list = CConfig.MapAirWall.GetData(CData.fight.GetDuplicateID());
        //空气墙遍历
        for (int i = 0; i < list.Count; i++)
        {
            //空气墙对象
            GameObject airWallObject = new GameObject();
            airWallObject.name = "mapAirWall" + i.ToString();
            airWallObject.transform.parent = m_mapAirWallContainer.transform;
            // Config positions are in thousandths: nPosX 2500 becomes x = 2.5.
            airWallObject.transform.position = new Vector3((float)(list[i].nPosX) * 0.001f, (float)(list[i].nPosY) * 0.001f, (float)(list[i].nPosZ) * 0.001f);
            CFightMapAirWall airWall = airWallObject.AddComponent<CFightMapAirWall>();
            airWall.id = list[i].nAirWallID;
            airWall.monsterStep = list[i].nMonsterStep;            
            airWall.obstacleWidth = (float)list[i].nWidth * 0.001f;
            airWall.obstacleHeight = (float)list[i].nHeight * 0.001f;
            airWall.obstacleAngle = list[i].nAngle;                        
            airWall.lightEffectID = list[i].nLight;
            airWall.objectID = list[i].nObject;
            airWall.visualID = list[i].nModel;
            airWall.enterShow = list[i].nEnterShow;
            airWall.deadShow = list[i].nDeadShow;
            // Model positions are stored as absolute values and turned into offsets from the wall:
            // nModelPosX 3000 with nPosX 2500 gives 0.5.
            airWall.displayPosX = (float)(list[i].nModelPosX - list[i].nPosX) * 0.001f;
            airWall.displayPosY = (float)(list[i].nModelPosY - list[i].nPosY) * 0.001f;
            airWall.displayPosZ = (float)(list[i].nModelPosZ - list[i].nPosZ) * 0.001f;
            airWall.displayDirection = list[i].nModelAngle;
            // nScale is also in thousandths, so 1000 means a scale of 1.
            airWall.displayScale = (float)list[i].nScale * 0.001f;
            // Init runs after every field is assigned, so the wall starts with its configured
            // values.
            airWall.Init();
            // A repeated nAirWallID only logs an error; the extra wall object stays in the scene
            // but cannot be shown or hidden by id.
            if (!m_mapAirWallList.ContainsKey(airWall.id))
            {
                m_mapAirWallList.Add(airWall.id, airWall);
            }
            else
            {
                CDebug.LogError("出现了相同的空气墙id!");
            }
        }
    }

    //显示空气墙
    public void ShowAirWall(int airWallID)
    {
        // Unknown ids are ignored by both show and hide.
        if (m_mapAirWallList.ContainsKey(airWallID))
        {
            m_mapAirWallList[airWallID].Show();
        }
    }

    //隐藏空气墙
    public void HideAirWall(int airWallID)
    {
        if (m_mapAirWallList.ContainsKey(airWallID))
        {
            m_mapAirWallList[airWallID].Hide();
        }
    }
    #endregion
}
