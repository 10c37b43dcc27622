/*
 * On a city map, places one looping sound object for each world sound config entry under the
 * container. It keeps them in a list so the stage-level on/off flag can be pushed to each of them.
 * The parameterless SetSound reapplies the flag stored by SetSound(bool).
 */
using System.Collections.Generic;
using UnityEngine;

public class CSocialStageSound
{
    private GameObject m_soundContainer = null;
    /// <summary>
    /// Defaults to enabled; SetSound(bool) updates it, and both overloads pass it to every sound.
    /// </summary>
    private bool m_soundEnable = true;
    private List<CSocialSound> m_soundList = new List<CSocialSound>();

    public CSocialStageSound()
    {

    }

    public void Init(GameObject soundContainer)
    {
        m_soundContainer = soundContainer;

        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            List<CWorldSoundUnitConfig> tmpList = CConfig.WorldSound.GetAllData();
            for (int i = 0; i < tmpList.Count; ++i)
            {
                GameObject go = new GameObject();
                go.name = "Sound" + tmpList[i].nID;
                go.transform.parent = m_soundContainer.transform;
                // Config values are in thousandths: nRange 20000 gives a hearing range of 20
                // units.
                go.transform.localPosition = new Vector3(tmpList[i].nPosX * 0.001f, tmpList[i].nPosY * 0.001f, tmpList[i].nPosZ * 0.001f);
                CSocialSound soundComponent = go.AddComponent<CSocialSound>();
                soundComponent.range = tmpList[i].nRange * 0.001f;

                m_soundList.Add(soundComponent);

                // The clip is loaded by a loader component from the entry's sound string.
                go.AddComponent<CStageSoundLoader>().Create((int)eStageSoundLoaderComponent.Social_Stage, tmpList[i].strSound);
            }
        }
    }

    public void SetSound()
    {
        int type = CData.social.GetCurrentMapType();

        // On other map types the list is left alone, so nothing is played or stopped.
        if (type == (int)eSocialMapType.Social_Map_City)
        {
            for (int i = 0; i < m_soundList.Count; ++i)
            {
                m_soundList[i].SetSound(m_soundEnable);
            }
        }
    }

    public void SetSound(bool soundEnable)
    {
        m_soundEnable = soundEnable;

        int type = CData.social.GetCurrentMapType();

        if (type == (int)eSocialMapType.Social_Map_City)
        {
            for (int i = 0; i < m_soundList.Count; ++i)
            {
                m_soundList[i].SetSound(m_soundEnable);
            }
        }
    }
}
