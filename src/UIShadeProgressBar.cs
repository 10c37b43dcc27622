/*
 * Progress bar that mirrors a value into a UISlider and picks the foreground sprite by percentage
 * thresholds. CreateUI looks up the sprites, label and slider lazily, and each setter calls it
 * first. ExecuteInEditMode makes Awake run in the editor as well. The width setter resizes both
 * sprites and reapplies the stored value, so the sprite choice for the current percentage is kept.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIShadeProgressBar : MonoBehaviour 
{
    private UISprite m_sprBackground = null;
    private UISprite m_sprForeground = null;
    private UILabel m_labelValue = null;
    private UISlider m_sliderBar = null;
	private float m_barPercent = 0.0f;

    /// <summary>
    /// Thresholds are compared with value times 100. The ranges are 0 to node1, above node1 to
    /// node2, above node2 to node3, and above node3. node4 is not used in that comparison.
    /// </summary>
    public int node1 = 50;
    public int node2 = 70;
    public int node3 = 90;
    public int node4 = 100;
    public string strNode1 = "jdt1";
    public string strNode2 = "jdt4";
    public string strNode3 = "jdt3";
    public string strNode4 = "jdt2";

    private int m_barWidth = 100;

    void Awake()
    {
        CreateUI();
    }

	private void CreateUI()
	{
		if(m_sprBackground == null)
		{
			var trans = transform.FindChild("Background");
			if (trans != null)
			{
				m_sprBackground = trans.GetComponent<UISprite>();
			}
		}

		if(m_sprForeground == null)
		{
			var trans = transform.FindChild("Foreground");
			if (trans != null)
			{
				m_sprForeground = trans.GetComponent<UISprite>();
			}
		}

		if(m_labelValue == null) {
			var trans = transform.FindChild("txtValue");
			if (trans != null) {
				m_labelValue = trans.GetComponent<UILabel>();
				if (m_labelValue != null) {
					m_labelValue.text = string.Empty;
				}
			}
		}

		if (m_sliderBar == null) {
			m_sliderBar = GetComponent<UISlider>();
			if (m_sliderBar != null) {
				m_sliderBar.value = 0;
			}
		}
	}

    public int width
    {
        get
        {
            return m_barWidth;
        }
        set
        {
			CreateUI();
            m_barWidth = value;
			if (m_sprBackground != null)
			{
				m_sprBackground.width = value;
			}
			if (m_sprForeground != null)
			{
				m_sprForeground.width = value;
			}
			this.value = m_barPercent;
        }
    }

    /// <summary>
    /// 进度条属性
    /// </summary>
	public float value
	{
		get
		{
			return m_barPercent;
		}
		set
		{
			CreateUI();
			// Stored before the slider update, so the getter returns the raw value even when no
			// slider exists.
			m_barPercent = value;
			if (m_sliderBar != null)
			{
                m_sliderBar.value = value;
			}

            if (m_sprForeground != null)
            {
                m_sprForeground.spriteName = strNode1;
                // The cast truncates: 0.75 gives 75, which falls between 70 and 90 and picks
                // strNode3, and 0.509 gives 50, which picks strNode1. A negative value matches no
                // range and keeps strNode1 from the line above.
                int nValue = (int)(value*100);
                if (nValue >= 0 && nValue <= node1)
                {
                    m_sprForeground.spriteName = strNode1;
                }
                if (nValue > node1 && nValue <= node2)
                {
                    m_sprForeground.spriteName = strNode2;
                }
                if (nValue > node2 && nValue <= node3)
                {
                    m_sprForeground.spriteName = strNode3;
                }
                if (nValue > node3)
                {
                    m_sprForeground.spriteName = strNode4;
                }

            }		
		}
	}
    /// <summary>
    /// 进度条的文本
    /// </summary>
	public string label
	{
		set
		{
			CreateUI();
			if (m_labelValue != null)
			{
				m_labelValue.text = value;
			}
		}
	}

    //
    // Summary:
    //     Gets or sets the active state of the GameObject.
    public bool visible
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 显示进度条到最大
    /// </summary>
    public void ShowMax()
    {
        // Changes only the sprite. The slider and the stored value stay as they were, and the next
        // value set picks the sprite by thresholds again.
        m_sprForeground.spriteName = "jdt2";
    }
}
