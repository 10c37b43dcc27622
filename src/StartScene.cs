/*
 * Splash screen sequence: Start moves each splash sprite onto the background's layer and hides it.
 * Update then fades the sprites in one at a time with the DoFade coroutine, using isFading so that
 * only one fade runs at once. After the last splash, the scene loads LoginScene once the total
 * elapsed time passes m_waitTime.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class StartScene : MonoBehaviour
{
    public List<SpriteRenderer> splashList;

    private float m_time = 0.0f;
    /// <summary>
    /// Measured from the scene's start, not from the last splash; if the fades take longer,
    /// LoginScene loads on the first frame after the sequence finishes.
    /// </summary>
    private float m_waitTime = 2.5f; 
    private float m_fadeTime = 0.5f;
    private GameObject m_background = null;

    void Awake()
    {
        m_background = transform.FindChild("Background").gameObject;
    }

	// Use this for initialization
	void Start ()
    {
		if (splashList != null)
        {
            int layer = m_background.layer;
            for (int i = 0; i < splashList.Count; i++)
            {
                if (splashList[i].gameObject == null)
                    continue;
                splashList[i].gameObject.layer = layer;
                splashList[i].gameObject.SetActive(false);
            }
        }

	}

    private int m_nIndex = 0;

    private bool isFading = false;

    private bool isFinish = false;

    // Update is called once per frame
    void Update()
    {
        m_time += Time.deltaTime;

        if (m_time > m_waitTime)
        {
            if (isFinish)
            {
                m_time = 0.0f;
                Application.LoadLevel("LoginScene");
            }
        }

        if (!isFinish)
        {
            if (isFading)
                return;

            if (m_nIndex >= splashList.Count)
            {
                isFinish = true;
                return;
            }
                

            // A null entry is skipped without a fade, but the index still advances.
            if (splashList[m_nIndex] != null)
            {
                isFading = true;
                StartCoroutine(DoFade(splashList[m_nIndex], 0, 1, m_fadeTime));
            }
            m_nIndex++;
        }
    }


    private IEnumerator DoFade(SpriteRenderer renderer, float startValue, float endValue, float fadeTime)
    {
        renderer.gameObject.SetActive(true);
        float time = 0.0f;

        Material _material = renderer.material;
        Color _oriColor = _material.color;

        while (time < fadeTime)
        {
            time += Time.deltaTime;
            // With 0 to 1 this alpha is just time over fadeTime, clamped: 0.25 s into a 0.5 s fade
            // gives 0.5.
            _material.color = new Color(_oriColor.r, _oriColor.g, _oriColor.b, Mathf.InverseLerp(startValue, endValue, time / fadeTime));
            yield return null;
        }

        // Sets the end alpha even when the loop never ran, as with a fadeTime of 0, then clears
        // isFading so Update starts the next splash.
        _material.color = new Color(_oriColor.r, _oriColor.g, _oriColor.b, endValue);
        isFading = false;
    }
}
