/*
 * One row in a list of equipment for forging. InitData shows the icon, the quality-coloured name
 * and the strength level, and fills up to five star sprites; it also stores the row index and the
 * item data. Clicking a row that is not ticked dispatches "EquipChangeSelectForgeEquip" with its
 * index. Ticks are set from outside through ChangeChooseStatus.
 */
using System;
using UnityEngine;

public class EquipForgeChild : MonoBehaviour
{
    private ItemIconObject m_scriptEquip;

    private int m_iIndex;

    private UILabel m_labelEquipName;

    private UILabel m_labelEquipLev;

    private GameObject m_goMutipleChooseTick;

    /// <summary>
    /// Five star slots, looked up in Awake as children "Star0" to "Star4".
    /// </summary>
    private UISprite[] m_listStarSprite = new UISprite[5];

    private CItemUnitData m_dataEquip;

    void Awake()
    {
        m_scriptEquip = transform.FindChild("Equip").GetComponent<ItemIconObject>();

        m_labelEquipName = transform.FindChild("EquipNameLabel").GetComponent<UILabel>();

        m_labelEquipLev = transform.FindChild("EquipLevLabel").GetComponent<UILabel>();

        Transform tStar = transform.FindChild("Star");
        for(System.Int32 i = 0;i < 5;++i)
        {
            m_listStarSprite[i] = tStar.FindChild("Star"+i.ToString()).GetComponent<UISprite>();
        }

        m_goMutipleChooseTick = transform.FindChild("MutipleChooseSprite/TickSprite").gameObject;
        
        UIEventListener.Get(gameObject).onClick = OnClickChild;
    }

    void OnDestroy()
    {

    }

    public void InitData(int iIndex, CItemUnitData dataEquip)
    {
        if (dataEquip != null)
        {
            CItemTypeUnitConfig config = CConfig.ItemType.GetItemTypeByID(dataEquip.nItemTypeID);
            if (config != null)
            {
                m_labelEquipName.text = CStringUtils.GetStringByItemQuality(config.strName, config.quality);
                m_scriptEquip.SetData(dataEquip.nItemTypeID, 0);
                m_labelEquipLev.text = CConfig.CString.FormatStr("comm_streng_level", dataEquip.nStrengthLev);

                // The quality limits how many stars are visible. Star slots beyond that limit are
                // hidden.
                Int32 maxStar = CConfig.Config.GetMaxStarByQuery(config.quality);
                for(System.Int32 i = 0;i < m_listStarSprite.Length;++i)
                {
                    if (i < maxStar)
                    {
                        m_listStarSprite[i].gameObject.SetActive(true);
                        if (i >= dataEquip.nStar)
                        {
                            m_listStarSprite[i].spriteName = "star2";
                        }
                        else
                        {
                            // For example, with maxStar 5 and nStar 7, slots 0 and 1 get "star3"
                            // (i < 2) and slots 2 to 4 get "star1". With nStar 3, slots 0 to 2 get
                            // "star1" and slots 3 and 4 get "star2".
                            m_listStarSprite[i].spriteName = (i < dataEquip.nStar - 5) ? "star3" : "star1";
                        }
                    }
                    else
                    {
                        m_listStarSprite[i].gameObject.SetActive(false);
                    }
                }
            }
            // The data is stored even when no config is found, though the display is then left
            // unchanged.
            m_dataEquip = dataEquip;
        }
        // Every InitData call clears the tick and sets the index, even when dataEquip is null.
        m_goMutipleChooseTick.SetActive(false);
        m_iIndex = iIndex;
    }

    public void ChangeChooseStatus(bool bChoose)
    {
        m_goMutipleChooseTick.SetActive(bChoose);
    }

    private void OnClickChild(GameObject go)
    {
        // A ticked row sends nothing when clicked, so clicking again does not deselect it here.
        if (!m_goMutipleChooseTick.activeSelf)
        {
            EventDispatcher.GameWorld.DispatchEvent("EquipChangeSelectForgeEquip", m_iIndex);
        }
    }

    public CItemUnitData GetChildEquipData()
    {
        return m_dataEquip;
    }
}
