/*
 * Newbie guide panel; its only behaviour is popping itself when BtnClose is clicked.
 */
using UnityEngine;

/// <summary>
/// 攻受防新手引导界面
/// </summary>
public class GuildWarSubNewbie : MonoBehaviour
{
    private void Awake()
    {
        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose, true);
    }

    private void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }
}
