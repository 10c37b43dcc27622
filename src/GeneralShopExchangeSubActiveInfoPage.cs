/*
 * Shows the activation progress of a general the player does not own yet: its star rating from
 * config, its name, and the fragments held against the number needed to activate it. SetData may
 * run before or after Awake, so both call CreateUI, which looks up only the references that are
 * still missing.
 */
using UnityEngine;
using System.Collections.Generic;

//通过点券进入的有将未激活界面
public class GeneralShopExchangeSubActiveInfoPage : MonoBehaviour
{
    private GameObject m_goProcess;
    private UILabel m_labelGeneralName;
    private UILabel m_labelProcess;
    private UISlider m_silderProcess;
    /// <summary>
    /// Filled once by CreateUI with the seven sprites Star0 to Star6.
    /// </summary>
    List<UISprite> m_listStar = new List<UISprite>();
    private int m_nGeneralTypeID;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(int nRoleTypeID)
    {
        CreateUI();
        CRoleTypeUnitConfig roleconfig = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        // An unknown role type leaves every widget as it was.
        if (roleconfig != null)
        {
            m_nGeneralTypeID = nRoleTypeID;
            int nBigStar = roleconfig.nRoleBigStar;

            // Example: nBigStar 3 gives Star0 to Star2 the first sprite name and Star3 to Star6
            // the second; any value of 7 or more marks all seven.
            for (int i = 0; i < m_listStar.Count; i++)
            {
                if (i < nBigStar)
                {
                    m_listStar[i].spriteName = "xx";
                }
                else
                {
                    m_listStar[i].spriteName = "xx2";
                }
            }
            m_labelGeneralName.text = CStringUtils.GetRoleName(nRoleTypeID, (int)enRoleDetailInfoRoleNameType.Big, 0); 
            float fcuramount = CData.item.GetAmountByTypeID(roleconfig.nFragMentTypeID) * 1.0f;
            float fFragNum = CConfig.RoleOriginal.GetRoleActiveSoulNeed(roleconfig.nID) * 1.0f;
            string sprocess = "";
            // Example: 30 fragments held of 80 needed sets the bar to 0.375 with the first tag;
            // holding 80 or more fills it and uses the second tag. With a need of 0 and a
            // non-negative count, the else branch runs, so the zero guard matters only for a
            // negative count.
            if (fcuramount < fFragNum)
            {
                sprocess = "[747474]";
                if (fFragNum != 0)
                {
                    m_silderProcess.value = fcuramount / fFragNum;
                }
                else
                {
                    m_silderProcess.value = 0;
                }
            }
            else
            {
                sprocess = "[a2ff00]";
                m_silderProcess.value = 1;
            }
            m_labelProcess.text = Utils.FormatString(sprocess, fcuramount, "/", "[e7e7e7]", fFragNum);
        }
    }


    void CreateUI()
    {
        if (m_labelGeneralName == null)
        {
            m_labelGeneralName = transform.FindChild("GeneralNameLabel").GetComponent<UILabel>();
        }
        if (m_goProcess == null)
        {
            m_goProcess = transform.FindChild("Process").gameObject;
        }
        
        if (m_labelProcess == null)
        {
            m_labelProcess = transform.FindChild("Process/ProcessLabel").GetComponent<UILabel>();
        }
        if (m_silderProcess == null)
        {
            m_silderProcess = transform.FindChild("Process/ProgressBar").GetComponent<UISlider>();
        }

            // Guarded by Count so repeat calls add no duplicates; each StarN path must exist under
            // this object, or GetComponent is called on a null lookup.
            if (m_listStar.Count == 0)
            {
                for (int i = 0; i < 7; i++)
                {
                    string strName = "Process/Star/Star" + i;

                    UISprite sprite = transform.FindChild(strName).GetComponent<UISprite>();
                    m_listStar.Add(sprite);
                }
            }
    }
}
