using UnityEngine;

/// <summary>
/// 登录界面子界面（背景）
/// </summary>
public class UserLoginPanelSubBG : MonoBehaviour
{
    /// <summary>
    /// 流光
    /// </summary>
    GameObject goEffect;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        // The effect object is looked up once here; UpdateUI only switches it on and does not
        // create it.
        Utils.AttachGameObjectByPath(ref goEffect, transform, "UI_JieMianGuangXiao");
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI()
    {
        // Each UpdateUI turns the effect back on.
        Utils.SetActiveSafety(goEffect, true);
    }
}
