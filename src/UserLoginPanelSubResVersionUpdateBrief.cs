/*
 * Shows a carousel of update-brief images with one dot per image. On Awake it reads the image
 * count, the title image address and the image addresses from the version manager, and hides
 * itself if the brief did not load. Otherwise it creates one texture per image from a template and
 * queues every non-empty address, title included, for loading. A coroutine loads them one per
 * fixed-update step, then the dots are laid out and the first image is shown. The left and right
 * buttons wrap around and tween the texture parent by one image width, blocking further clicks
 * until OnMoveImgsFinish hides every image except the current one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserLoginPanelSubResVersionUpdateBrief : MonoBehaviour
{
    private const string SPRITE_NAME_DOT_NORMAL = "dot_normal";
    private const string SPRITE_NAME_DOT_SELECT = "dot_select";
    private const float IMG_MOVE_TIME = 0.3f;

    private GameObject m_goTextureParent = null;
    private GameObject m_goDotParent = null;
    private UITexture m_textureTitle = null;
    private GameObject m_goTexturePrefab = null;
    private GameObject m_goSpriteDotPrefab = null;

    /// <summary>
    /// Index of the image currently shown, and the one whose dot is highlighted.
    /// </summary>
    private int m_nNowImg = 0;
    private int m_nMaxImg = 0;
    /// <summary>
    /// True while a slide tween runs; both arrow handlers refuse to start another slide.
    /// </summary>
    private bool m_bMoving = false;
    private List<GameObject> m_lstImg = new List<GameObject>();
    private List<UISprite> m_lstSprite = new List<UISprite>();
    /// <summary>
    /// Maps each texture to the address it loads from. Each AddTexture makes a new texture, and the
    /// title is added once after the Clear in LoadBrief, so Dictionary.Add never meets a duplicate
    /// key here.
    /// </summary>
    private Dictionary<UITexture, string> m_dictLoadQueue = new Dictionary<UITexture, string>();

    void Awake()
    {
        CreateUI();
        LoadBrief();
    }

    void OnDestroy()
    {
        // Stopping by name works because LoadImgs started the coroutine by the same string.
        StopCoroutine("LoadImgsCoroutine");
    }

    private void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goTextureParent, transform, "GoTexture", false, true);
        Utils.AttachGameObjectByPath(ref m_goDotParent, transform, "GoDot", false, true);
        Utils.AttachGameObjectByPath(ref m_goTexturePrefab, transform, "GoTexture/Texture", false, true);
        Utils.AttachGameObjectByPath(ref m_goSpriteDotPrefab, transform, "GoDot/SpriteDot", false, true);
        Utils.AttachComponentByPath<UITexture>(ref m_textureTitle, transform, "TextureTitle", false, true);

        // Both templates are hidden so only their clones appear.
        Utils.SetActiveSafety(m_goTexturePrefab, false);
        Utils.SetActiveSafety(m_goSpriteDotPrefab, false);

        Utils.UIOnClick(gameObject, "BtnLeft", OnClickBtnLeft, true);
        Utils.UIOnClick(gameObject, "BtnRight", OnClickBtnRight, true);
    }

    private void LoadBrief()
    {
        m_nMaxImg = Singleton<CVersionManager>.singleton.nResUpdateBriefImgNum;

        m_dictLoadQueue.Clear();

        // Order matters: textures must exist before LoadImgs queues them, and dots before
        // UpdateDots colours them.
        if (Singleton<CVersionManager>.singleton.bLoadUpdateBriefSuccess)
        {
            InitTitleImg();
            InitBriefImg();
            LoadImgs();
            InitDots();
            UpdateImgs();
            UpdateDots();
        }
        else
        {
            OnLoadBriefFail();
        }
    }

    private void AddTexture(string strAddress)
    {
        GameObject goTexture = NGUITools.AddChild(m_goTextureParent, m_goTexturePrefab);
        UITexture uiTexture = goTexture.GetComponent<UITexture>();
        if (uiTexture == null)
        {
            uiTexture = goTexture.AddComponent<UITexture>();
        }

        // An empty address still creates a texture that counts as a slide, but nothing is queued
        // for it.
        if (!string.IsNullOrEmpty(strAddress))
        {
            m_dictLoadQueue.Add(uiTexture, strAddress);
        }
        m_lstImg.Add(goTexture);
    }

    private void InitTitleImg()
    {
        if (!string.IsNullOrEmpty(Singleton<CVersionManager>.singleton.strResUpdateBriefTitleImg))
        {
            m_dictLoadQueue.Add(m_textureTitle, Singleton<CVersionManager>.singleton.strResUpdateBriefTitleImg);
        }
    }

    private void InitBriefImg()
    {
        m_nNowImg = 0;
        // lstStrResUpdateBriefImg must hold at least m_nMaxImg entries.
        for (int i = 0; i < m_nMaxImg; ++i)
        {
            AddTexture(Singleton<CVersionManager>.singleton.lstStrResUpdateBriefImg[i]);
        }
    }

    private void LoadImgs()
    {
        StartCoroutine("LoadImgsCoroutine");
    }

    IEnumerator LoadImgsCoroutine()
    {
        foreach (KeyValuePair<UITexture,string> kvp in m_dictLoadQueue)
        {
            // Loads are issued one at a time, each followed by a wait for the next fixed update;
            // skipped entries cost no wait.
            if (kvp.Key != null && !string.IsNullOrEmpty(kvp.Value))
            {
                CResManager.singleton.LoadDownloadUIRes(kvp.Key, kvp.Value, string.Empty, false, false);
                yield return new WaitForFixedUpdate();
            }
        }
    }

    private void InitDots()
    {
        UISprite uiSpriteDot = m_goSpriteDotPrefab.GetComponent<UISprite>();
        if (uiSpriteDot == null || m_nMaxImg <= 0)
        {
            return;
        }

        int nSpriteDotWidth = uiSpriteDot.width;
        // Dots are one dot width apart and centred on the parent; with width 20 and 3 dots,
        // fDotStartPosX = 20 × 5 × 0.5 = 50, and the dots land at x = -40, 0 and 40.
        float fDotStartPosX = nSpriteDotWidth * (m_nMaxImg + m_nMaxImg - 1) * 0.5f;
        Vector3 vecNowPos = new Vector3(-fDotStartPosX + nSpriteDotWidth * 0.5f, 0.0f, 0.0f);

        for (int i = 0; i < m_nMaxImg; ++i)
        {
            GameObject goDot = NGUITools.AddChild(m_goDotParent, m_goSpriteDotPrefab);
            uiSpriteDot = goDot.GetComponent<UISprite>();
            if (uiSpriteDot == null)
            {
                // A clone without a sprite is skipped, so m_lstSprite can be shorter than the
                // image count; UpdateDots bounds itself by its own count.
                continue;
            }
            goDot.transform.localPosition = vecNowPos + new Vector3(i * nSpriteDotWidth * 2, 0.0f, 0.0f);
            goDot.SetActive(true);
            m_lstSprite.Add(uiSpriteDot);
        }
    }

    private void UpdateImgs()
    {
        int nIndex = m_nNowImg;
        // With no images, or an index past the list, nothing changes.
        if (nIndex < 0 || nIndex >= m_lstImg.Count)
        {
            return;
        }

        for (int i = 0; i < m_lstImg.Count; ++i)
        {
            // Only the current image is left active.
            Utils.SetActiveSafety(m_lstImg[i], i == m_nNowImg);
        }
    }

    private void UpdateDots()
    {
        int nIndex = m_nNowImg;
        if (nIndex < 0 || nIndex >= m_lstSprite.Count)
        {
            return;
        }

        for (int i = 0; i < m_lstSprite.Count; ++i)
        {
            if (m_lstSprite[i] == null)
            {
                continue;
            }
            if (i == nIndex)
            {
                m_lstSprite[i].spriteName = SPRITE_NAME_DOT_SELECT;
            }
            else
            {
                m_lstSprite[i].spriteName = SPRITE_NAME_DOT_NORMAL;
            }
        }
    }

    private void OnLoadBriefFail()
    {
        Utils.SetActiveSafety(gameObject, false);
    }

    private void OnClickBtnLeft(GameObject go)
    {
        // With 0 or 1 image there is nothing to slide to.
        if (m_nMaxImg <= 1 || m_bMoving)
        {
            return;
        }

        // Wraps backwards: with 4 images, going left from 0 lands on 3.
        int nPreIndex = (m_nNowImg - 1 < 0) ? (m_nMaxImg - 1) : (m_nNowImg - 1);
        if (m_nNowImg >= m_lstImg.Count || m_lstImg[m_nNowImg] == null || 
            nPreIndex >= m_lstImg.Count || m_lstImg[nPreIndex] == null)
        {
            return;
        }

        UITexture uiTextureNow = m_lstImg[m_nNowImg].GetComponent<UITexture>();
        UITexture uiTexturePre = m_lstImg[nPreIndex].GetComponent<UITexture>();
        if (uiTextureNow == null || uiTexturePre == null)
        {
            return;
        }
        Vector3 vecOri = uiTextureNow.transform.localPosition;
        // Half of each width, summed, is the centre-to-centre distance: widths 400 and 300 give
        // 350. The previous image is placed 350 to the left of the current one, and the parent
        // moves 350 to the right so the previous image ends where the current one was.
        float fWidth = uiTextureNow.width * 0.5f + uiTexturePre.width * 0.5f;
        Vector3 vecPre = new Vector3(vecOri.x - fWidth, vecOri.y, vecOri.z);
        Vector3 vecFinal = new Vector3(m_goTextureParent.transform.localPosition.x + fWidth, 
                m_goTextureParent.transform.localPosition.y, m_goTextureParent.transform.localPosition.z);

        uiTexturePre.transform.localPosition = vecPre;
        // Both images stay visible during the slide; the old one is hidden in OnMoveImgsFinish.
        Utils.SetActiveSafety(uiTextureNow, true);
        Utils.SetActiveSafety(uiTexturePre, true);
        // The index and dots change at once, before the tween ends.
        m_nNowImg = nPreIndex;
        UpdateDots();
        
        TweenPosition textureParentTween = TweenPosition.Begin(m_goTextureParent, IMG_MOVE_TIME, vecFinal);
        // Begin may hand back a tweener already on the parent, so earlier finish handlers are
        // cleared before this one is added.
        textureParentTween.onFinished.Clear();
        textureParentTween.onFinished.Add(new EventDelegate(OnMoveImgsFinish));
        m_bMoving = true;
    }

    private void OnClickBtnRight(GameObject go)
    {
        if (m_nMaxImg <= 1 || m_bMoving)
        {
            return;
        }

        // Wraps forwards: the last image moves on to 0.
        int nNextIndex = (m_nNowImg + 1 >= m_nMaxImg) ? 0 : (m_nNowImg + 1);
        if (m_nNowImg >= m_lstImg.Count || m_lstImg[m_nNowImg] == null || 
            nNextIndex >= m_lstImg.Count || m_lstImg[nNextIndex] == null)
        {
            return;
        }

        UITexture uiTextureNow = m_lstImg[m_nNowImg].GetComponent<UITexture>();
        UITexture uiTextureNext = m_lstImg[nNextIndex].GetComponent<UITexture>();
        if (uiTextureNow == null || uiTextureNext == null)
        {
            return;
        }
        Vector3 vecOri = uiTextureNow.transform.localPosition;
        float fWidth = uiTextureNow.width * 0.5f + uiTextureNext.width * 0.5f;
        // The next image is placed one centre-to-centre distance to the right, and the parent
        // moves left by the same amount.
        Vector3 vecNext = new Vector3(vecOri.x + fWidth, vecOri.y, vecOri.z);
        Vector3 vecFinal = new Vector3(m_goTextureParent.transform.localPosition.x - fWidth,
                m_goTextureParent.transform.localPosition.y, m_goTextureParent.transform.localPosition.z);

        uiTextureNext.transform.localPosition = vecNext;
        Utils.SetActiveSafety(uiTextureNow, true);
        Utils.SetActiveSafety(uiTextureNext, true);
        m_nNowImg = nNextIndex;
        UpdateDots();

        TweenPosition textureParentTween = TweenPosition.Begin(m_goTextureParent, IMG_MOVE_TIME, vecFinal);
        textureParentTween.onFinished.Clear();
        textureParentTween.onFinished.Add(new EventDelegate(OnMoveImgsFinish));
        m_bMoving = true;
    }

    private void OnMoveImgsFinish()
    {
        // Clicks are accepted again, and UpdateImgs hides the image that slid out.
        m_bMoving = false;
        UpdateImgs();
    }
}
