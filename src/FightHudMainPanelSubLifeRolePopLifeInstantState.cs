/*
 * Shows a floating instant-state sprite, such as a dodge marker, over a role. UpdateUI maps the
 * state type to a sprite name, sizes and layers the sprite, then restarts the alpha, scale and
 * position tweens. The end of the alpha tween sets bFinish, which IsFinish reports. LateUpdate
 * keeps re-projecting the popup above the role whether or not it has finished.
 */
using UnityEngine;
using System;

/// <summary>
/// 飘字状态（闪避,抵消，免疫）
/// </summary>
public class FightHudMainPanelSubLifeRolePopLifeInstantState : MonoBehaviour
{
    const string kStrDodgeResName = "instant_state_dodge";

    long nRoleID;
    GameObject objPop;
    UISprite uiSpriteState;
    TweenAlpha twAlpha;
    TweenScale twScale;
    TweenPosition twPos;
    bool bFinish;
	
	#region unity api

    void Awake()
    {
        objPop = transform.FindChild("PopLifeInstantState").gameObject;
        uiSpriteState = objPop.GetComponent<UISprite>();
        twScale = objPop.GetComponent<TweenScale>();
        twAlpha = objPop.GetComponent<TweenAlpha>();
        twPos = objPop.GetComponent<TweenPosition>();

        if (null != twAlpha)
        {
            twAlpha.onFinished.Clear();
            twAlpha.onFinished.Add(new EventDelegate(OnTweenFinish));
        }
    }

    void LateUpdate()
    {
        CheckAndMovePos();
    }
	
	#endregion

    #region func

    void CheckAndMovePos()
    {
        CFightRole role = CFightStage.singleton.GetRole(nRoleID);
        if (role != null)
        {
            Vector3 pos = role.transform.position;
            pos.y += 0.75f;
            Vector3 viewportPos = Camera.main.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(viewportPos);
            transform.position = worldPos;
        }
    }

    public void UpdateUI(long nRoleIDCur, FightHudMainPanelRolePopLifeInstantStateType stateType, int nPopLifeDepth)
    {
        bFinish = false;
        nRoleID = nRoleIDCur;

        string spriteName = GetResNameByInstantStateType(stateType);
        // A type with no sprite marks the popup finished at once and plays no tweens.
        if (string.IsNullOrEmpty(spriteName))
        {
            //empty and finish
            OnTweenFinish();
            return;
        }

        uiSpriteState.spriteName = spriteName;
        uiSpriteState.MakePixelPerfect();

        uiSpriteState.depth = nPopLifeDepth;

        //alpha
        if (null != twAlpha)
        {
            twAlpha.ResetToBeginning();
            twAlpha.PlayForward();
        }

        //scale
        if (null != twScale)
        {
            twScale.ResetToBeginning();
            twScale.PlayForward();
        }
        

        //pos
        if (null != twPos)
        {
            //设置为随机方向
            twPos.to = new Vector3((UnityEngine.Random.Range(0, 100) > 50 ? -20 : 20), twPos.to.y, twPos.to.z);

            twPos.ResetToBeginning();
            twPos.PlayForward();
        }

        CheckAndMovePos();
    }

    void OnTweenFinish()
    {
        bFinish = true;
    }

    public bool IsFinish()
    {
        return bFinish;
    }

    /// <summary>
    /// Only Dodge maps to a sprite name; None and every other value return an empty string.
    /// </summary>
    string GetResNameByInstantStateType(FightHudMainPanelRolePopLifeInstantStateType stateType)
    {        
        string strResName = string.Empty;
        switch (stateType)
        {
            case FightHudMainPanelRolePopLifeInstantStateType.None:
                break;
            case FightHudMainPanelRolePopLifeInstantStateType.Dodge:
                strResName = kStrDodgeResName;
                break;
          
        }
        return strResName;
    }

	#endregion
}
