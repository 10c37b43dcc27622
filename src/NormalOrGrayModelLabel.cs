/*
 * Keeps exactly one of the two child labels, NormalLabel or GrayLabel, visible for the requested
 * state.
 */
using UnityEngine;

//按状态显示灰色或者正常模式的标签
public class NormalOrGrayModelLabel : MonoBehaviour
{
    private GameObject m_goNormal;
    private GameObject m_goGray;

	void Awake()
	{
        m_goNormal = transform.FindChild("NormalLabel").gameObject;
        m_goGray = transform.FindChild("GrayLabel").gameObject;
	}

	void OnDestroy()
	{
        
	}

    public void SetModelStatus(bool bGrayModel)
    {
        // Does nothing unless both labels were found in Awake.
        if (null != m_goNormal && null != m_goGray)
        {
            if (bGrayModel)
            {
                m_goNormal.SetActive(false);
                m_goGray.SetActive(true);
            }
            else
            {
                m_goNormal.SetActive(true);
                m_goGray.SetActive(false);
            }
        }
    }

}
