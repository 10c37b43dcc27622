/*
 * One slot-machine reel built from two WheelNum tiles. StartTurn scrolls them endlessly while the
 * server reply is awaited. SetPos then scrolls a set distance, stops on a digit, and dispatches
 * activityLotteryFinish once.
 */
using MyExtensionMethod;
using UnityEngine;

public class WheelNode : MonoBehaviour
{
    private WheelNum m_wheel0;
    private WheelNum m_wheel1;
    private bool m_canMove;
    private bool m_isQuerying;
    private int m_offset;
    private int m_count;
    private int m_speed = 20;

    public WheelNode()
    {
    }

    private void Awake()
    {
        this.FindObject(base.transform);
    }

    private void FindObject(Transform tr)
    {
        tr.Find<WheelNum>(ref this.m_wheel0, "Wheel0");
        tr.Find<WheelNum>(ref this.m_wheel1, "Wheel1");
    }

    public void SetPos(int count, int speed)
    {
        this.m_wheel0.SetStartStutas(0);
        this.m_wheel1.SetStartStutas(1);
        this.m_count = count;
        this.m_speed = speed;
        this.m_canMove = true;
        this.m_offset = 0;
        this.m_isQuerying = false;
    }

    public void StartTurn()
    {
        this.m_wheel0.SetStartStutas(0);
        this.m_wheel1.SetStartStutas(1);
        this.m_isQuerying = true;
    }

    private void FixedUpdate()
    {
        if (this.m_isQuerying)
        {
            this.m_wheel0.SetPos(this.m_speed);
            this.m_wheel1.SetPos(this.m_speed);
            return;
        }
        if (!this.m_canMove)
        {
            return;
        }
        // Each 110 units of scroll is one digit step. A count of 37 at speed 20 must pass 37*110 =
        // 4070, which takes 204 steps, and then shows 37 % 10 = 7. The speed must be positive for
        // the reel to finish.
        if (this.m_offset < this.m_count * 110)
        {
            this.m_wheel0.SetPos(this.m_speed);
            this.m_wheel1.SetPos(this.m_speed);
            this.m_offset += this.m_speed;
        }
        else
        {
            this.m_canMove = false;
            int digit = this.m_count % 10;
            this.m_wheel0.SetFinalStatus(digit);
            this.m_wheel1.SetFinalStatus(digit);
            EventDispatcher.GameWorld.DispatchEvent("activityLotteryFinish", new object[0]);
        }
    }
}
