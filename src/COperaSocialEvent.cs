/*
 * Plays one named animation on the child "animator" and checks it in LateUpdate until that state
 * reaches normalizedTime 1, then finishes the event. If the event object carries its own camera,
 * OnEventBegin turns off the stage's social camera, and OnEventFinish turns it back on. When
 * nSyncCameraState is nonzero, finishing also copies the event camera's position and angles onto
 * the social camera. Finishing then reports ActionDone unless nRightNowDone is nonzero, and
 * destroys the object. UpdateAnimator starts the event after the public fields are set.
 */
using UnityEngine;

public class COperaSocialEvent : MonoBehaviour
{
    //特效播放完成广播
    public const string WORLD_PROLOGUE = "WorldPrologue";

	public string strEventName = string.Empty;                   //事件名字
	public string strAniName = string.Empty;                     //动画名字
    public int nRightNowDone = 0;								//播放完成
    public int nSyncCameraState = 0;							//相机同步
  
    private Animator animatorEvent = null;
    private bool bFinish = false;
    private bool bCamera = false;

    public void Init()
    {
        bFinish = false;
        animatorEvent = null;
    }
    
    //显示动画
	public void UpdateAnimator()
	{
	    bFinish = false;
		
        // FindChild checks only direct children by name; with no such child animatorEvent stays
        // null, LateUpdate never calls OnEventFinish, and this script never destroys the object.
        Transform animatorTransform = transform.FindChild("animator");
        if (animatorTransform != null)
        {
			animatorEvent = animatorTransform.gameObject.GetComponent<Animator>();
            animatorEvent.Play(strAniName);            
        }

        OnEventBegin();
	}

    private void LateUpdate()
    {
        if (!bFinish)
        {
            if(animatorEvent != null)
            {
                AnimatorStateInfo sateInfo = animatorEvent.GetCurrentAnimatorStateInfo(0);
		        // Requiring the current state to be strAniName keeps an earlier state that ends
		        // before the switch from being taken as completion.
		        if (sateInfo.normalizedTime >= 1.0f && sateInfo.IsName(strAniName))
		        {
			        OnEventFinish();
                    bFinish = true;
                    return;
		        }
            }
        }
    }

    private void OnEventBegin()
    {
        // The event's own camera is what makes the stage camera redundant; with none, bCamera
        // stays false and the finish step leaves the social camera alone.
        Camera objectCamera = gameObject.GetComponentInChildren<Camera>();
        if (objectCamera != null)
        {
            CSocialCamera social = CSocialStage.singleton.GetCamera();

            if (social != null)
            {
                if (social.gameObject != null && social.gameObject.camera != null)
                {
                    social.gameObject.camera.enabled = false;              
                }
            }           
            
            // Remembers that the social camera was switched off so that only events that turned it
            // off turn it back on.
            bCamera = true;
        }
    }

    private void OnEventFinish()
    {
        if(bCamera)
        {
            CSocialCamera social = CSocialStage.singleton.GetCamera();
            
            if(social != null)
            {
                if(social.gameObject != null && social.gameObject.camera != null)
                {
                    social.gameObject.camera.enabled = true;

                    if(nSyncCameraState != 0)
                    {
                        // Only active cameras are returned; the first one's pose is copied and the
                        // social camera's depth is set to 0 after CameraLockByAction.
                        Camera[] cameras = gameObject.GetComponentsInChildren<Camera>(false);
                        if (null != cameras && cameras.Length > 0)
                        {
                            CSocialStage.singleton.CameraLockByAction();
                            social.gameObject.transform.position = cameras[0].transform.position;                            
                            social.gameObject.transform.eulerAngles = cameras[0].transform.eulerAngles;
                            Camera component = social.gameObject.GetComponent<Camera>();
                            if (component != null)
                            {
                                component.depth = 0.0f;
                            }                
                        }

                        // Cleared so that a later finish on this instance does not copy the pose
                        // again.
                        nSyncCameraState = 0;
                    }
                }
            }            
            bCamera = false;
        }

        // With nRightNowDone nonzero, no ActionDone is sent from this method.
        if (nRightNowDone == 0)
        {
            CSocialStage.singleton.ActionDone();
        }
        
        //销毁
        Destroy(gameObject);
    }
}
