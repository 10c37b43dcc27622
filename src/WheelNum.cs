/*
 * One digit tile of a reel. Two tiles alternate 110 units apart, tile 0 resting at y 0 and tile 1
 * at y 110.
 */
using MyExtensionMethod;
using UnityEngine;

public class WheelNum : MonoBehaviour
{
    private Transform m_wheel;
    private int m_currNum;
    private int m_index;
    private UISprite m_num;

    public WheelNum()
    {
    }

    private void Awake()
    {
        this.FindObject(base.transform);
    }

    private void FindObject(Transform tr)
    {
        this.m_wheel = tr;
        tr.Find<UISprite>(ref this.m_num, "Text");
    }

    public void SetStartStutas(int idx)
    {
        this.m_index = idx;
        this.m_currNum = idx;
        this.SetFinalStatus(0);
    }

    /// <summary>
    /// Moves the tile down by speed. After passing -110 it jumps to 110 and its number advances by
    /// 2 mod 10, so 8 becomes 0, because the other tile shows the digit in between.
    /// </summary>
    public void SetPos(int speed)
    {
        Vector3 pos = this.m_wheel.localPosition + new Vector3(0f, (float)(-(float)speed));
        if (pos.y < -110f)
        {
            this.m_currNum = (this.m_currNum + 2) % 10;
            this.m_num.spriteName = this.m_currNum.ToString();
            this.m_wheel.localPosition = new Vector3(pos.x, 110f);
        }
        else
        {
            this.m_wheel.localPosition = pos;
        }
    }

    /// <summary>
    /// Snaps to rest: tile 0 shows num at centre, and tile 1 shows num + 1 above it.
    /// </summary>
    public void SetFinalStatus(int num)
    {
        if (this.m_index == 0)
        {
            this.m_num.spriteName = num.ToString();
            Vector3 pos = this.m_wheel.localPosition;
            this.m_wheel.localPosition = new Vector3(pos.x, 0f);
        }
        else
        {
            this.m_num.spriteName = (num + 1).ToString();
            Vector3 pos = this.m_wheel.localPosition;
            this.m_wheel.localPosition = new Vector3(pos.x, 110f);
        }
    }
}
