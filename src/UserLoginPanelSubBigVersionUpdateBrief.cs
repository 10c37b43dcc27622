/*
 * Builds a paged promotion viewer from the brief data held by CVersionManager: a title image, one
 * texture per brief image and one dot per page. Image addresses are collected into a load queue,
 * and a coroutine loads them one per fixed update. The left and right buttons slide the texture
 * parent so the neighbouring page takes the current one's place, wrapping around at both ends. The
 * dots mark the new page at once, while images are shown or hidden only when the slide ends. If
 * the brief data failed to load, the whole panel is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 登录界面版本更新界面
/// </summary>
public class UserLoginPanelSubBigVersionUpdateBrief : MonoBehaviour
{
    /// <summary>
    /// 小圆点-普通状态sprite名字
    /// </summary>
    const string SPRITE_NAME_DOT_NORMAL = "dot_normal";

    /// <summary>
    /// 小圆点-当前所在页状态sprite名字
    /// </summary>
    const string SPRITE_NAME_DOT_SELECT = "dot_select";

    /// <summary>
    /// 图片默认父节点
    /// </summary>
    GameObject m_goTextureParent;

    /// <summary>
    /// 小圆点父节点
    /// </summary>
    GameObject m_goDotParent;

    /// <summary>
    /// 顶部固定icon
    /// </summary>
    UITexture m_textureTitle;

    /// <summary>
    /// 图片默认预制体
    /// </summary>
    GameObject m_goTexturePrefab;

    /// <summary>
    /// 小圆点预制体
    /// </summary>
    GameObject m_goSpriteDotPrefab;

    /// <summary>
    /// 图片时间移动GameObject
    /// </summary>
    List<GameObject> m_lstImg = new List<GameObject>();

    /// <summary>
    /// 小圆点时间移动GameObject
    /// </summary>
    List<UISprite> m_lstSprite = new List<UISprite>();

    /// <summary>
    /// 加载等待队列
    /// </summary>
    Dictionary<UITexture, string> m_dictLoadQueue = new Dictionary<UITexture, string>();

    /// <summary>
    /// 当前页
    /// </summary>
    int m_nNowImg;

    /// <summary>
    /// 最大页数
    /// </summary>
    int m_nMaxImg;

    /// <summary>
    /// 移动状态中
    /// </summary>
    bool m_bMoving;

    /// <summary>
    /// 图片移动时间
    /// </summary>
    const float IMG_MOVE_TIME = 0.3f;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        // CreateUI must run first, because LoadBrief uses the parents and prefabs it finds.
        CreateUI();
        LoadBrief();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    void OnDestroy()
    {
        // Stopping by name works because LoadImgs started the coroutine under the same name.
        StopCoroutine("LoadImgsCoroutine");
    }

    /// <summary>
    /// 构建UI
    /// </summary>
    void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goTextureParent, transform, "GoTexture");
        Utils.AttachGameObjectByPath(ref m_goDotParent, transform, "GoDot");

        Utils.AttachGameObjectByPath(ref m_goTexturePrefab, transform, "GoTexture/Texture");
        Utils.AttachGameObjectByPath(ref m_goSpriteDotPrefab, transform, "GoDot/SpriteDot");

        Utils.AttachComponentByPath<UITexture>(ref m_textureTitle, transform, "TextureTitle");

        // The prefabs are hidden so they serve only as templates for the cloned images and dots.
        Utils.SetActiveSafety(m_goTexturePrefab, false);
        Utils.SetActiveSafety(m_goSpriteDotPrefab, false);

        Utils.UIOnClick(gameObject, "BtnLeft", OnClickBtnLeft);
        Utils.UIOnClick(gameObject, "BtnRight", OnClickBtnRight);
    }

    /// <summary>
    /// 加载宣传界面
    /// </summary>
    void LoadBrief()
    {
        m_nMaxImg = Singleton<CVersionManager>.singleton.nUpdateBriefImgNum;
        // The queue is cleared so a reload starts from an empty queue. The call order below
        // matters, because the dot and visibility updates read the lists that the earlier calls
        // fill.
        m_dictLoadQueue.Clear();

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
            OnLoadBriefFail();
    }

    /// <summary>
    /// UI+=
    /// </summary>
    void AddTexture(string strAddress)
    {

        GameObject goTexture = NGUITools.AddChild(m_goTextureParent, m_goTexturePrefab);
        UITexture texture = goTexture.GetComponent<UITexture>();
        if (texture == null)
            texture = goTexture.AddComponent<UITexture>();
        // A texture with an empty address is still added as a page but is never queued for
        // loading. Each key is a newly created texture, so Add never meets a duplicate.
        if (!string.IsNullOrEmpty(strAddress))
            m_dictLoadQueue.Add(texture, strAddress);

        m_lstImg.Add(goTexture);
    }

    /// <summary>
    /// 初始化顶部图片icon
    /// </summary>
    void InitTitleImg()
    {
        if (!string.IsNullOrEmpty(Singleton<CVersionManager>.singleton.strUpdateBriefTitleImg))
            m_dictLoadQueue.Add(m_textureTitle, Singleton<CVersionManager>.singleton.strUpdateBriefTitleImg);
    }

    /// <summary>
    /// 初始化宣传图片
    /// </summary>
    void InitBriefImg()
    {
        m_nNowImg = 0;
        // Assumes the address list holds at least m_nMaxImg entries, since it is indexed directly
        // by i.
        for (int i = 0; i < m_nMaxImg; ++i)
        {
            AddTexture(Singleton<CVersionManager>.singleton.lstStrUpdateBriefImg[i]);
        }
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    void LoadImgs()
    {
        StartCoroutine("LoadImgsCoroutine");
    }

    /// <summary>
    /// 加载图片携程
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadImgsCoroutine()
    {
        foreach (KeyValuePair<UITexture, string> item in m_dictLoadQueue)
        {
            if (item.Key != null && !string.IsNullOrEmpty(item.Value))
            {
                CResManager.singleton.LoadDownloadUIRes(item.Key, item.Value);

                // Loads are spread one per fixed update; null keys and empty addresses are skipped
                // without waiting.
                yield return new WaitForFixedUpdate();
            }
        }
    }

    /// <summary>
    /// 初始化小圆点span
    /// </summary>
    void InitDots()
    {
        UISprite templateSprite = m_goSpriteDotPrefab.GetComponent<UISprite>();
        // With no template sprite or no pages, no dots are made, and UpdateDots then returns early
        // on its range check.
        if (templateSprite == null || m_nMaxImg <= 0)
            return;

        int nSpriteWidth = templateSprite.width;
        // Dots are w wide with gaps of w, so the row spans w(2n−1) and is centred on the parent.
        // For example, n = 3 and w = 20 give a half-width of 50 and dots at −40, 0 and 40.
        float fWidth = (nSpriteWidth * (m_nMaxImg + m_nMaxImg - 1)) * 0.5f;

        Vector3 vecCur = new Vector3(-fWidth + nSpriteWidth * 0.5f, 0, 0);
        for (int i = 0; i < m_nMaxImg; ++i)
        {
            GameObject goSprite = NGUITools.AddChild(m_goDotParent, m_goSpriteDotPrefab);
            templateSprite = goSprite.GetComponent<UISprite>();
            if (templateSprite == null)
                continue;

            goSprite.transform.localPosition = vecCur + new Vector3(i * nSpriteWidth * 2, 0, 0);
            goSprite.SetActive(true);

            m_lstSprite.Add(templateSprite);
        }
    }

    /// <summary>
    /// 更新图片
    /// </summary>
    void UpdateImgs()
    {
        int nNowIndex = m_nNowImg;
        // An out-of-range index, such as 0 when there are no pages, leaves visibility untouched.
        if (nNowIndex < 0 || nNowIndex >= m_lstImg.Count)
            return;

        for (int i = 0; i < m_lstImg.Count; ++i)
        {
            Utils.SetActiveSafety(m_lstImg[i], i == m_nNowImg);
        }
    }

    /// <summary>
    /// 更新圆点
    /// </summary>
    void UpdateDots()
    {
        int nNowIndex = m_nNowImg;
        if (nNowIndex < 0 || nNowIndex >= m_lstSprite.Count)
            return;

        for (int i = 0; i < m_lstSprite.Count; ++i)
        {
            if (m_lstSprite[i] == null)
                continue;
            if (i == nNowIndex)
                m_lstSprite[i].spriteName = SPRITE_NAME_DOT_SELECT;
            else
                m_lstSprite[i].spriteName = SPRITE_NAME_DOT_NORMAL;
        }
    }

    /// <summary>
    /// 加载宣传界面失败
    /// </summary>
    void OnLoadBriefFail()
    {
        Utils.SetActiveSafety(gameObject, false);
    }

    /// <summary>
    /// 点击前往上一页按钮回调
    /// </summary>
    void OnClickBtnLeft(GameObject go)
    {
        // With one page or fewer there is nothing to slide to. A click during a running slide is
        // ignored until OnMoveImgsFinish clears m_bMoving.
        if (m_nMaxImg <= 1 || m_bMoving)
            return;


        // Moving left from page 0 wraps to the last page; for example, with 4 pages, 0 goes to 3.
        int nChangeImg = m_nNowImg - 1 < 0 ? m_nMaxImg - 1 : m_nNowImg - 1;

        if (m_nNowImg >= m_lstImg.Count || m_lstImg[m_nNowImg] == null)
            return;
        if (nChangeImg >= m_lstImg.Count || m_lstImg[nChangeImg] == null)
            return;

        UITexture nowTexture = m_lstImg[m_nNowImg].GetComponent<UITexture>();
        UITexture changeTexture = m_lstImg[nChangeImg].GetComponent<UITexture>();
        if (nowTexture == null || changeTexture == null)
            return;

        Vector3 vecNow = nowTexture.transform.localPosition;
        // The incoming image is placed just left of the current one, edge to edge. The parent then
        // moves right by that distance, so the incoming image ends where the current image was;
        // for example, two 400-wide images give an offset of 400.
        float fDiff = nowTexture.width * 0.5f + changeTexture.width * 0.5f;
        Vector3 vecChange = new Vector3(vecNow.x - fDiff, vecNow.y, vecNow.z);
        changeTexture.transform.localPosition = vecChange;

        Utils.SetActiveSafety(nowTexture, true);
        Utils.SetActiveSafety(changeTexture, true);

        Vector3 vecCur = m_goTextureParent.transform.localPosition;
        Vector3 vecTo = new Vector3(vecCur.x + fDiff, vecCur.y, vecCur.z);

        m_nNowImg = nChangeImg;
        // The dots change before the slide starts, while the images switch visibility only in
        // OnMoveImgsFinish.
        UpdateDots();

        TweenPosition tween = TweenPosition.Begin(m_goTextureParent, IMG_MOVE_TIME, vecTo);
        tween.onFinished.Clear();
        tween.onFinished.Add(new EventDelegate(OnMoveImgsFinish));
        m_bMoving = true;
    }

    /// <summary>
    /// 点击前往下一页按钮回调
    /// </summary>
    void OnClickBtnRight(GameObject go)
    {
        if (m_nMaxImg <= 1 || m_bMoving)
            return;

        // Moving right from the last page wraps to page 0.
        int nChangeImg = m_nNowImg + 1 >= m_nMaxImg ? 0 : m_nNowImg + 1;

        if (m_nNowImg >= m_lstImg.Count || m_lstImg[m_nNowImg] == null)
            return;
        if (nChangeImg >= m_lstImg.Count || m_lstImg[nChangeImg] == null)
            return;

        UITexture nowTexture = m_lstImg[m_nNowImg].GetComponent<UITexture>();
        UITexture changeTexture = m_lstImg[nChangeImg].GetComponent<UITexture>();
        if (nowTexture == null || changeTexture == null)
            return;

        Vector3 vecNow = nowTexture.transform.localPosition;
        float fDiff = nowTexture.width * 0.5f + changeTexture.width * 0.5f;
        // Mirror of the left case: the incoming image is placed to the right, and the parent moves
        // left by the same distance.
        Vector3 vecChange = new Vector3(vecNow.x + fDiff, vecNow.y, vecNow.z);
        changeTexture.transform.localPosition = vecChange;

        Utils.SetActiveSafety(nowTexture, true);
        Utils.SetActiveSafety(changeTexture, true);

        Vector3 vecCur = m_goTextureParent.transform.localPosition;
        Vector3 vecTo = new Vector3(vecCur.x - fDiff, vecCur.y, vecCur.z);

        m_nNowImg = nChangeImg;
        UpdateDots();

        TweenPosition tween = TweenPosition.Begin(m_goTextureParent, IMG_MOVE_TIME, vecTo);
        tween.onFinished.Clear();
        tween.onFinished.Add(new EventDelegate(OnMoveImgsFinish));
        m_bMoving = true;
    }

    /// <summary>
    /// 图片滑动回调
    /// </summary>
    void OnMoveImgsFinish()
    {
        // Clearing the flag re-enables both buttons, and UpdateImgs hides every image except the
        // new current one.
        m_bMoving = false;
        UpdateImgs();
    }
}
