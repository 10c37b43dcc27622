/*
 * Shows a general the player already owns: its name, its current stars, and fragment progress
 * toward the next big star, or a full marker at maximum star. SetData reads the owned role from
 * CData.role, then goes from the role type config to the next big-star config to that config's
 * upgrade cost. CreateUI, called from Awake and SetData, looks up only missing references and
 * hides the progress and full groups when it first finds them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneralShopExchangeSubUpgradeStarPage : MonoBehaviour
{
    private GameObject m_goProcess;
    private UILabel m_labelGeneralName;
    private UILabel m_labelProcess;
    private UISlider m_silderProcess;
    List<UISprite> m_listStar = new List<UISprite>();
    GameObject m_goFull;
    private int m_nGeneralTypeID;

    void Awake()
    {
        CreateUI();

    }
    public void SetData(int nRoleTypeID)
    {
        CreateUI();
        // This is the player's owned role data, not config; null leaves the page unchanged.
        CRoleUnitData roletypeconfig = CData.role.GetRoleByTypeID(nRoleTypeID);
        if (roletypeconfig != null)
        {
            m_nGeneralTypeID = roletypeconfig.nTypeID;
            //满星
            if(roletypeconfig.IsMaxStar())
            {
                m_goProcess.SetActive(false);
                m_goFull.SetActive(true);
                m_labelGeneralName.text = CStringUtils.GetRoleName(roletypeconfig.nTypeID, (int)enRoleDetailInfoRoleNameType.Big, 0);
            }
            else
            {
                m_goProcess.SetActive(true);
                m_goFull.SetActive(false);
                // The star count here comes from the owned role, whereas the activation page uses
                // the config's nRoleBigStar.
                int nBigStar = roletypeconfig.RoleStar;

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
                m_labelGeneralName.text = CStringUtils.GetRoleName(roletypeconfig.nTypeID, (int)enRoleDetailInfoRoleNameType.Big, 0);


                CRoleTypeUnitConfig roleconfig = CConfig.RoleType.GetRoleTypeByID(m_nGeneralTypeID);


                // Any of these three lookups can fail. A miss leaves the bar and label with their
                // previous values, even though the progress group has just been shown.
                if (roleconfig != null)
                {
                    CRoleTypeUnitConfig nextconfig = CConfig.RoleType.GetNextBigStarConfigByID(m_nGeneralTypeID);
                    if (nextconfig != null)
                    {
                        CRoleUpgradeStarUnitConfig upconfig = CConfig.RoleUpgradeStar.GetRoleUpgradeStarConfig(nextconfig.nID);
                        if (upconfig != null)
                        {
                            int nFragNum = upconfig.nFragmentAmount;
                            // Counted with Utils.GetItemTotalAmount, where the activation page
                            // uses CData.item.GetAmountByTypeID.
                            int totalAmount = Utils.GetItemTotalAmount(roleconfig.nFragMentTypeID);

                            string sprocess = "";
                            // Example: 25 held against 50 needed gives 0.5 with the first tag;
                            // holding 50 or more fills the bar and uses the second tag.
                            if (totalAmount < nFragNum)
                            {
                                sprocess = "[747474]";
                                if (nFragNum != 0)
                                {
                                    m_silderProcess.value = totalAmount * 1.0f / nFragNum;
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

                            // Compared with the activation page, an extra colour tag is passed
                            // between the count and the slash.
                            m_labelProcess.text = Utils.FormatString(sprocess, totalAmount, "[e7e7e7]", "/", "[e7e7e7]", nFragNum);
                        }
                    }
                }
            }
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
            m_goProcess.SetActive(false);
        }
        if (m_labelProcess == null)
        {
            m_labelProcess = transform.FindChild("Process/ProcessLabel").GetComponent<UILabel>();
        }
        if (m_silderProcess == null)
        {
            m_silderProcess = transform.FindChild("Process/ProgressBar").GetComponent<UISlider>();
        }
            // Built once; all seven StarN paths under Process/Star must exist.
            if (m_listStar.Count == 0)
            {
                for (int i = 0; i < 7; i++)
                {
                    string strName = "Process/Star/Star" + i;

                    UISprite sprite = transform.FindChild(strName).GetComponent<UISprite>();
                    m_listStar.Add(sprite);
                }
            }
        // Full starts hidden and is shown only by SetData when the role is at max star.
        if (m_goFull == null)
        {
            m_goFull = transform.FindChild("Full").gameObject;
            m_goFull.SetActive(false);
        }
    }

}
