/*
 * Shows one city slot in the HUD: the city name, an office title, a lock or plus icon, and go-to
 * and change-guard buttons. SetData looks up the city config by ID, stores the position index and
 * function-open id, checks whether that function is open, and calls UpdateDisplay. The click
 * handlers later read the same saved state. When the function is locked, the labels are shown but
 * their text is not rewritten, so they keep whatever was set before. When it is open but there is
 * no city, a "none" text and the plus icon appear instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainHUDMainPanelSubMyCityInfo : MonoBehaviour
{
    UILabel txtCityName;
    UILabel txtOfficeName;
    GameObject goPlus;
    GameObject goLock;
    ExButton btnGOTO;
    ExButton btnChange;

    /// <summary>
    /// This is null when the ID has no config. It decides both the rendering and which click branch
    /// runs.
    /// </summary>
    CCityTypeUnitConfig saveCityInfo;
    int savePosIndex;

    bool isFunOpen;
    int funOpenId;

    void Awake()
    {
        txtCityName = transform.FindChild("txtCityName").GetComponent<UILabel>();
        txtOfficeName = transform.FindChild("txtOfficeName").GetComponent<UILabel>();
        goPlus = transform.FindChild("sprite_plus").gameObject;
        goPlus.SetActive(false);
        goLock = transform.FindChild("sprite_lock").gameObject;
        goLock.SetActive(false);

        btnGOTO = transform.FindChild("btn_to_city").GetComponent<ExButton>();
        btnGOTO.onClick.Add(new EventDelegate(OnClickCityItem));

        btnChange = transform.FindChild("btn_change_guard").GetComponent<ExButton>();
        btnChange.onClick.Add(new EventDelegate(OnClickChangeGuard));
    }


    public void SetData(int nCityID , int nPosIndex , int funOpenId )
    {
        saveCityInfo = CConfig.CityType.GetCityByID(nCityID);
        savePosIndex = nPosIndex;
        this.funOpenId = funOpenId;

        isFunOpen = CData.playerInfo.IsFunOpen(this.funOpenId);
        UpdateDisplay();
    }

    /// <summary>
    /// Returns the config from the last SetData call, which is null before any call or for an
    /// unknown ID.
    /// </summary>
    public CCityTypeUnitConfig cityInfo
    {
        get
        {
            return saveCityInfo;
        }
    }

    void UpdateDisplay()
    {
        // Both branches show the name and office labels. Only the lock icon, the go-to button
        // state and the change button differ.
        if (isFunOpen)
        {
            goLock.SetActive(false);
            txtCityName.gameObject.SetActive(true);
            txtOfficeName.gameObject.SetActive(true);
            btnGOTO.isGrayModel = false;
            btnGOTO.isEnabled = true;
            btnChange.gameObject.SetActive(true);
        }
        else
        {
            goLock.SetActive(true);
            txtCityName.gameObject.SetActive(true);
            txtOfficeName.gameObject.SetActive(true);
            btnGOTO.isGrayModel = true;
            btnGOTO.isEnabled = false;
            btnChange.gameObject.SetActive(false);
        }

        // Text is written only when the function is open.
        if( isFunOpen)
        {
            if (saveCityInfo != null)
            {
                txtCityName.text = saveCityInfo.strName;
                // Position 1 uses one colour tag and every other position another. Both format the
                // officer name from the city level and the position index.
                if (savePosIndex == 1)
                {
                    txtOfficeName.text = Utils.FormatString("[ffd97d]",CConfig.CString.FormatStr("city_offical_base",CConfig.Officer.GetOfficerName(saveCityInfo.nLevel, savePosIndex)));
                }
                else
                {
                    txtOfficeName.text = Utils.FormatString("[5fd1ff]", CConfig.CString.FormatStr("city_offical_base",CConfig.Officer.GetOfficerName(saveCityInfo.nLevel, savePosIndex)));
                }

                goPlus.SetActive(false);
                btnChange.gameObject.SetActive(true);
            }
            else
            {
                //--没有城池的情况
                txtCityName.text = CConfig.CString.GetStr("city_office_none");
                txtOfficeName.text = string.Empty;

                goPlus.SetActive(true);
                btnChange.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// A saved city jumps to the minimap set to find it automatically. With no city but the
    /// function open, the minimap opens at the highest city level the player's title allows, if
    /// that level is positive. Otherwise the unlock tip for funOpenId is shown.
    /// </summary>
    void OnClickCityItem()
    {
        if (saveCityInfo != null)
        {
            CGlobalData.nowAutoOpenCityID = saveCityInfo.nID;
            Utils.JumpPanel(ePanelNameType.MiniMapPanel, JumpPanelActionType.eAutoFindCity);
        }
        else if(isFunOpen)
        {
            int cityLv = CConfig.CityType.GetHighestLevelByPeerage(CData.playerInfo.nTitle);
            if(cityLv > 0)
            {
                CUIPanelContral.ShowMiniMapPanelByCityLevel(cityLv);
            }
        }
        else
        {
            CUIPanelContral.ShowFunOpenTipPanel(funOpenId);
        }

    }

    void OnClickChangeGuard()
    {
        if(saveCityInfo != null)
        {
            // The dictionary maps city id to race id. A city that is not in it keeps -1, and the
            // retreat confirmation opens only for a race id of 0 or more.
            Dictionary<int, int> dic = CData.cityInfo.GetTotalOccupationCity();
            int cityId = saveCityInfo.nID;
            int raceId = -1;
            if (dic.ContainsKey(cityId))
                raceId = dic[cityId];
            
            if(raceId >=0)
             CUIPanelContral.ShowCityRetreatConfirmPanel(cityId , raceId);

           
        }
    }
}
