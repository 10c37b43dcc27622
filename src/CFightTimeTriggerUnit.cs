/*
 * Scheduled trap action polled by a caller. Once the stage fight time reaches m_time, RunTrigger
 * opens trap m_data for type 1 or closes it for type 2.
 */
using UnityEngine;

public class CFightTimeTriggerUnit
{
    private float m_time;
    private int m_type;
    private int m_data;

    public CFightTimeTriggerUnit()
    {

    }

    public void Init(float time, int type, int data)
    {
        m_time = time;
        m_type = type;
        m_data = data;
    }


    public bool RunTrigger()
    {
        //战斗中时间到了 开始激活机关
        if (CFightStage.singleton.fightTime >= m_time)
        {
            //开启机关
            if (m_type == 1)
            {
                CFightStage.singleton.SetTrapOpen(m_data);
            }
            //关闭机关
            else if (m_type == 2)
            {
                CFightStage.singleton.SetTrapClose(m_data);
            }

            // Returns true once due, even for other types, which do nothing.
            return true;
        }

        return false;
    }

}
