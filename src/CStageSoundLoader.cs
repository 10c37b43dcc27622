/*
 * Loads a sound asset bundle by name from the effect or music folder and attaches its clip to a
 * new, stopped AudioSource on this object. It then lets CSocialSound refresh and removes this
 * loader.
 */
using System.Collections;
using UnityEngine;

public class CStageSoundLoader : MonoBehaviour
{
    public const int TYPE_EFFECT = 1;
    public const int TYPE_MUSIC = 2;

    private int m_type = 0;
    private string m_soundName = string.Empty;

    private void CreateSound()
    {
        if (base.isActiveAndEnabled == true)
        {
            base.StartCoroutine(LoadSound());
        }
    }

    private IEnumerator LoadSound()
    {
        string strPath = string.Empty;
        // TYPE_EFFECT (1) and TYPE_MUSIC (2) pick the folder; any other type leaves the path
        // empty.
        if (m_type == TYPE_EFFECT)
        {
            strPath = CVersionManager.singleton.GetWWWFilePath("Sound/Effect/" + m_soundName + ".assetbundle");
        }
        else if (m_type == TYPE_MUSIC)
        {
            strPath = CVersionManager.singleton.GetWWWFilePath("Sound/Music/" + m_soundName + ".assetbundle");
        }
        WWW www = new WWW(strPath);
        yield return www;
        if (www.error != null)
        {
            CreateSuccess();
            yield break;
        }

        if (null == www.assetBundle)
        {
            CreateSuccess();
            yield break;
        }

        // Here CreateSuccess runs only when the main asset is an AudioClip, while the error and
        // missing-bundle cases above call it with no clip.
        AudioClip audioClip = www.assetBundle.mainAsset as AudioClip;
        if (audioClip != null)
        {
            CreateAudioSource(audioClip);

            CreateSuccess();
        }

        www.assetBundle.Unload(false);          
        www.Dispose();
    }

    private void CreateAudioSource(AudioClip audioClip)
    {
        // Each call adds another AudioSource; the clip is assigned but not played.
        AudioSource audioSource = base.gameObject.AddComponent<AudioSource>();
        if (audioSource != null)
        {
            audioSource.Stop();
            audioSource.clip = audioClip;
        }
    }

    //回调
    private void CreateSuccess()
    {
        CSocialSound socialSound = base.transform.GetComponent<CSocialSound>();
        if (socialSound != null)
        {
            socialSound.UpdateSound();
        }

        CStageSoundLoader loader = base.transform.GetComponent<CStageSoundLoader>();
        if (loader != null)
        {
            Destroy(loader);
        }

        // In the social scene this counts through AddAssetsLoadCount, not the role counter used by
        // the model loader.
        if (CSceneManager.singleton.IsInSocialScene() == true)
        {
            CGameApp.singleton.AddAssetsLoadCount();
        }
    }

    public void Create(int type, string soundName)
    {
        m_type = type;
        m_soundName = soundName;
        CreateSound();
    }
}
