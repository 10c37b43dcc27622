/*
 * Configures the AudioSource on its object as a looping sound heard up to range units away with
 * linear falloff. It starts or stops the sound from the global sound effect setting.
 */
using UnityEngine;

public class CSocialSound : MonoBehaviour
{
    public float range = 0f;
    private AudioSource m_audioSource = null;

    public CSocialSound()
    {

    }

    public void UpdateSound()
    {
        // UpdateSound has to run first; until it has found an AudioSource, SetSound does nothing.
        m_audioSource = gameObject.GetComponent<AudioSource>();
        if(m_audioSource != null)
        {
            m_audioSource.volume = 1;
            m_audioSource.maxDistance = range;
            m_audioSource.rolloffMode = AudioRolloffMode.Linear;
            
            m_audioSource.loop = true;
            // Start playback when sound effects are enabled.
            if (CSoundManager.singleton.soundEffect)
            {//开启音效
                m_audioSource.Play();
            }
            else
            {//关闭音效
                m_audioSource.Stop();
            }        
        }        
    }

    public void SetSound(bool soundEnable)
    {
        if (m_audioSource != null)
        {
            // Plays only when both the global sound effect setting and the caller's flag are on;
            // otherwise the sound stops.
            if (CSoundManager.singleton.soundEffect && soundEnable)
            {//开启音效
                m_audioSource.Play();
            }
            else
            {//关闭音效
                m_audioSource.Stop();
            }
        }
    }
}
