/*
 * A hidden pop-up that shows the cost of buying challenge tries for the player's league group. The
 * price is read once in Awake from CConfig.League.GetSelectCost. The close button, the cancel
 * button and the background all just hide the pop-up.
 */
using UnityEngine;

/// <summary>
/// 这个界面为盾，用来购买挑战次数添加遮挡
/// </summary>
public class MartialArtsAddSelectTimes : MonoBehaviour 
{
    void Awake()
    {
        ExButton btnClose = transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(onBtnClose));

        ExButton btnCancel = transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(onBtnCancel));

        GameObject goBg = transform.FindChild("bg/bg1").gameObject;
        UIEventListener.Get(goBg).onClick = onClose;
        //think: 显示购买花费的元宝
        UILabel LabelPrice = transform.FindChild("Money").GetComponent<UILabel>();
        LabelPrice.text = CConfig.League.GetSelectCost(CData.martialArts.m_BaseInfo.ucGroup).ToString();

        gameObject.SetActive(false);
    }

    void onBtnClose()
    {
        gameObject.SetActive(false);
    }

    void onBtnCancel()
    {
        gameObject.SetActive(false);
    }

    void onClose(GameObject go)
    { 
        gameObject.SetActive(false);
    }
}
