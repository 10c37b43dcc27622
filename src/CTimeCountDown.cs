/*
 * Counts a number of seconds down and writes the remaining time into a label, hiding the label
 * when the time runs out. SetValue starts or restarts the count and refreshes the label at once.
 * Update then subtracts the accumulated frame time and refreshes again, sharing the remaining
 * value and the accumulator with UpdateLabel.
 */
using UnityEngine;

/// <summary>
/// 时间格式
/// second: m:s
/// mintue: h:m:s
/// </summary>
public class CTimeCountDown : MonoBehaviour
{
    public enum Style
    {
        Second,
        Mintue,
        Hour,
    }

    //时间格式
    public Style style = Style.Mintue;

    //label显示
    public UILabel timeLabel;

    private float nValurTime; //具体时间数值

    private float fTime; //显示时间计时

    private bool m_isCN = false;

    /// <summary>
    /// 开始
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        if(this.gameObject.activeSelf)
        {
            fTime += Time.deltaTime;
            // Only the Mintue style counts down. With Second or Hour, the value set by SetValue
            // stays on the label unchanged.
            if(style == Style.Mintue && fTime > 1)
            {
                // The whole accumulated time is subtracted, so frame overshoot is not lost: from
                // 90 after 1.02 s the value becomes 88.98, shown as 88.
                nValurTime -= fTime;
                UpdateLabel();
                fTime = 0;
            }
        }
        else
        {
            fTime = 0;
        }
      
    }

    /// <summary>
    /// 设置时间数值
    /// </summary>
    /// <param name="nTime"></param>
    public void SetValue(int nTime, bool bIsCN = false)
    {
        m_isCN = bIsCN;
        fTime = 0;
        nValurTime = nTime;
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (timeLabel != null)
        {
            // The label is hidden once the value reaches zero or below. SetValue with a positive
            // value shows it again.
            if (nValurTime <= 0)
            {
                timeLabel.gameObject.SetActive(false);
            }
            else
            {
                if (m_isCN)
                {
                    timeLabel.text = Utils.FormatTimeBySec((int)nValurTime, string.Empty);
                }
                else
                {
                    timeLabel.text = Utils.FormatMinuteTimeBySec((int)nValurTime);
                }
                timeLabel.gameObject.SetActive(true);
            }
        }
    }
}
