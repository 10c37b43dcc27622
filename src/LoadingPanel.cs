/*
 * Runs a loading screen whose bar moves toward a target each frame instead of jumping.
 * fPercentStep is the target: LoadManagerSync weights raise it, LoadManagerDone sets it, and for
 * social scenes the async load's progress drives it. fPercentCur is the value shown; Update steps
 * it toward the target and UpdateUI draws it. Once both reach 1, CheckLoadingComplete starts the
 * scene load or lets the held async scene activate. Start also sets the background and picks a
 * random tip suited to the player's level.
 */
using UnityEngine;

public class LoadingPanel : MonoBehaviour
{
    private const float DEFAULT_PRO_STEP = 0.005f;
    private const float FAST_PRO_STEP = 0.025f;
    private const float ASYNC_PRECENT = 0.5f;

    private const float INIT_PRECENT_PRE_MIN = 0.3f;
    private const float INIT_PRECENT_PRE_MAX = 0.5f;
    private const float MIN_PRECENT_PRE = 0.8f;

    private const int MIN_LOADING_INDEX = 0;
    private const int MAX_LOADING_INDEX = 3;

    private UITexture imgBackground;
    private UIProgressBar uiProLoading;
    private UILabel uiLabelProValue;
    private UILabel uiLabelTips;
    private UIWidget uiWidgetPrecent;

    private bool bAsyncLoadScene = false;
    private AsyncOperation async;

    private float fPercentCur;
    private float fPercentStep;
    private string strLoadScene;
    private float fForegroundWidthInit;

    void Awake()
    {
        imgBackground = transform.FindChild("BG").GetComponent<UITexture>();

        uiProLoading = GetComponentInChildren<UIProgressBar>();
        UISprite uiSpriteFG = uiProLoading.transform.FindChild("Foreground").GetComponentInChildren<UISprite>();
        fForegroundWidthInit = uiSpriteFG.width;

        uiWidgetPrecent = uiProLoading.transform.FindChild("Foreground/Widget").GetComponentInChildren<UIWidget>();

        uiLabelProValue = transform.FindChild("Anchor-bottom/ProValue").GetComponent<UILabel>();
        uiLabelTips = transform.FindChild("Anchor-bottom/txtTips").GetComponent<UILabel>();

        uiLabelProValue.gameObject.SetActive(false);

        EventDispatcher.GameWorld.Regist("LoadManagerSync", OnLoadSync);
        EventDispatcher.GameWorld.Regist("LoadManagerDone", OnLoadDone);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadManagerSync", OnLoadSync);
        EventDispatcher.GameWorld.UnRegist("LoadManagerDone", OnLoadDone);
    }

    // Use this for initialization
    void Start()
    {
        bAsyncLoadScene = false;
        // The bar starts somewhere between 0.3 and 0.5 rather than at zero.
        fPercentCur = UnityEngine.Random.Range(INIT_PRECENT_PRE_MIN, ASYNC_PRECENT);
        fPercentStep = 0f;
        strLoadScene = string.Empty;

        CResManager.singleton.LoadLoadingBackgroundUIRes(imgBackground, CLoadingManager.singleton.GetLoadingBG());

        CLoadingTipUnitConfig config = CConfig.LoadingTip.GetData(CLoadingManager.singleton.GetLoadTip());
        if(config != null)
        {
            uiLabelTips.text = GetLoadingTip(config.lstTips);
        }

        UpdateUI();
    }

    /// <summary>
    /// Tips are "level#text" strings. Random entries are tried and removed until one's level is at
    /// or below the player's, and its text is returned. Entries without '#' or with an unparsable
    /// level are dropped. The first text seen is kept as the fallback when none qualify. Entries
    /// are removed from the list passed in, so that list shrinks.
    /// </summary>
    private string GetLoadingTip(System.Collections.Generic.List<string> lstStringKey)
    {
        if(lstStringKey == null || lstStringKey.Count <= 0)
        {
            return string.Empty;
        }

        string strValue = string.Empty;
        while(true)
        {
            if(lstStringKey.Count <= 0)
            {
                break;
            }
            
            int nIndex = UnityEngine.Random.Range(MIN_LOADING_INDEX, lstStringKey.Count);
            if(nIndex < 0 || nIndex >= lstStringKey.Count)
            {
                break;
            }

            string str = CConfig.CString.GetStr(lstStringKey[nIndex]);
            string[] subStr = str.Split('#');
            if (subStr.Length <= 1)
            {
                lstStringKey.RemoveAt(nIndex);
                continue;
            }

            try
            {
                if (string.IsNullOrEmpty(strValue))
                {
                    strValue = subStr[1];
                }

                int nValue = System.Convert.ToInt32(subStr[0]);
                if (nValue <= CData.playerInfo.nLev)
                {
                    return subStr[1];
                }
                else
                {
                    lstStringKey.RemoveAt(nIndex);
                }
            }
            catch(System.Exception)
            {
                lstStringKey.RemoveAt(nIndex);
            }
        }

        return strValue;
    }

    // Update is called once per frame
    void Update()
    {
        CLoadingManager.singleton.OnTimer();

        if (bAsyncLoadScene && async != null && fPercentStep < 1f)
        {
            float fAsyncProg = async.progress;
            if(fAsyncProg >= 0.9f)
            {
                fPercentStep = 1f;
            }
            else
            {
                // Unity's async progress stops at 0.9 while activation is held, so 0.9 counts as
                // done and lower values are doubled: 0.3 gives a target of 0.6. Polling stops once
                // the target reaches 1.
                fPercentStep = fAsyncProg + fAsyncProg;
            }
        }

        float fPercentStepPre = fPercentStep;
        // The target never counts as below 0.8, so the bar creeps forward by 0.005 a frame even
        // before any load reports.
        if(fPercentStepPre < MIN_PRECENT_PRE)
        {
            fPercentStepPre = MIN_PRECENT_PRE;
        }

        if(fPercentStepPre > 0f && fPercentCur < fPercentStepPre)
        {
            // Only a finished load sets the target to 1, and then the bar speeds up to 0.025 a
            // frame, about eight frames from 0.8 to 1.
            if (fPercentStep >= 1f)
            {
                fPercentCur += FAST_PRO_STEP;
            }
            else
            {
                fPercentCur += DEFAULT_PRO_STEP;
            }

            UpdateUI();
        }

        CheckLoadingComplete();
    }

    private void CheckLoadingComplete()
    {
        if (fPercentStep >= 1f && fPercentCur >= 1f)
        {
            if (!bAsyncLoadScene)
            {
                CSceneManager.singleton.StartLoadScene(strLoadScene);
            }
            else if (async != null)
            {
                async.allowSceneActivation = true;
            }
        }
    }

    private object OnLoadSync(params object[] objs)
    {
        CLoadEvent hLoadEvent = EventDispatcher.GetParamValue<CLoadEvent>(0, objs);
        if(hLoadEvent == null)
        {
            return null;
        }

        // Weights are percentages, and the total is capped at 0.99 so only LoadManagerDone can
        // reach 1: weights 40 and 70 give 0.99, not 1.1.
        fPercentStep += hLoadEvent.nWeight / 100.0f;
        if (fPercentStep >= 1f)
            fPercentStep = 0.99f;

        return null;
    }

    private object OnLoadDone(params object[] objs)
    {
        strLoadScene = EventDispatcher.GetParamValue<string>(0, objs);
        fPercentStep = 1f;

        // Social scenes load asynchronously: the target drops back to 0.5, and Update then follows
        // the async operation's progress.
        if (CSceneManager.singleton.IsSocialScene(strLoadScene))
        {
            fPercentStep = ASYNC_PRECENT;
            bAsyncLoadScene = true;
            StartCoroutine(AsyncLoadScene());
        }
        else
        {
            bAsyncLoadScene = false;
        }

        return null;
    }

    private System.Collections.IEnumerator AsyncLoadScene()
    {
        async = CSceneManager.singleton.StartLoadSceneAsync(strLoadScene);
        if (async != null)
        {
            // Keeps the loaded scene from activating until CheckLoadingComplete sets
            // allowSceneActivation once the bar is full.
            async.allowSceneActivation = false;
        }

        yield return async;
    }

    private void UpdateUI()
    {
        float fPercent = fPercentCur;
        // Values above 0.99 are drawn as 0.9999. The percentage widget is placed at that fraction
        // of the initial foreground width, so 0.5 of 800 gives x = 400.
        if (fPercent > 0.99f)
        {
            fPercent = 0.9999f;
        }

        uiProLoading.value = fPercent;

        uiWidgetPrecent.transform.localPosition = new Vector3(fPercent * fForegroundWidthInit, uiWidgetPrecent.transform.localPosition.y, uiWidgetPrecent.transform.localPosition.z);
    }
}
