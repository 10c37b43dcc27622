/*
 * Shows a floating status-word sprite over a role, chosen by a numeric type. UpdateUI turns the
 * type into a sprite name, sizes and layers the sprite, then restarts the alpha, scale and
 * position tweens. The end of the alpha tween sets bFinish, which IsFinish reports. LateUpdate
 * follows the role every frame.
 */
using UnityEngine;
using System;

public class FightHudMainPanelSubLifeRolePopLifeState : MonoBehaviour
{
    long nRoleID;
    GameObject objPop;
    UISprite uiSpriteState;
    TweenAlpha twAlpha;
    TweenScale twScale;
    TweenPosition twPos;
    bool bFinish;

	public FightHudMainPanelSubLifeRolePopLifeState()
	{

	}

    #region unity api

    void Awake()
    {
        objPop = transform.FindChild("PopLifeState").gameObject;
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

    public void UpdateUI(long nRoleIDCur, int nStateWordType, int nPopLifeDepth)
    {
        bFinish = false;
        nRoleID = nRoleIDCur;

        // The sprite name is the type's decimal digits, so type 12 looks up the sprite named "12"
        // in the sprite's atlas.
        string spriteName = string.Format("{0:d}", nStateWordType);
        if (string.IsNullOrEmpty(spriteName))
        {
            //empty and finish
            OnTweenFinish();
            return;
        }

        uiSpriteState.spriteName = spriteName;
		// MakePixelPerfect resizes the sprite to its source size, so each word sprite takes its
		// own native dimensions.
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
	#endregion
}
