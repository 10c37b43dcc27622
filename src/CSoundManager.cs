/*
 * Plays background music and sound effects, each loaded from an asset bundle. PlayMusic records
 * the track name and starts LoadMusic, and that coroutine plays the clip only if the name is still
 * current when the load finishes. PlayEffect and PlayStaticEffect first count a hit for the name.
 * OnPlayEffect then plays a cached clip or starts LoadEffect, which may cache the new clip in
 * place of one with fewer hits. Ordinary effects each get a temporary GameObject, while static
 * effects share one AudioSource, so a new static effect cuts off the previous one. The sound and
 * soundEffect flags gate playback and broadcast "soundSettingChange".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CSoundEffectInfo
{
    public AudioClip audioClip;
}

public class CSoundManager : MonoBehaviour
{
    /// <summary>
    /// Cap on cached effect clips in dictSoundEffect. When the cache is full, a new clip only gets
    /// in by replacing a lower-hit entry.
    /// </summary>
    private const int MAX_UIRESIFNO_CACHE_AMOUNT = 10;
    private static CSoundManager _singleton;
    private Dictionary<string, CSoundEffectInfo> dictSoundEffect = new Dictionary<string, CSoundEffectInfo>();
    /// <summary>
    /// Request count per effect name. It rises even while effects are muted, because
    /// AddSoundLoadHit runs before the soundEffect check, and it is only emptied in OnDestroy.
    /// </summary>
    private Dictionary<string, int> mapSoundHit = new Dictionary<string, int>();
    private GameObject goStaticSoundEffect;
    private AudioSource audioStaticSourceEffect;
    private AudioSource audioSoundBG;
    private AudioClip audioClipBG;
    private string strStaticEffect = string.Empty;
    private string strNameBG = string.Empty;
    private bool bSound = true;
    private bool bSoundEffect = true;
    /// <summary>
    /// Counts cache-miss effect loads since the last memory unload. It is reset to zero once it
    /// reaches nSoundLoadLimit.
    /// </summary>
    private int nSoundLoadCount;
    private int nSoundLoadLimit;
    public static int UNLOAD_UNUSED_ASSETS_NORMAL = 30;
    public static int UNLOAD_UNUSED_ASSETS_HIGH = 80;

    public static CSoundManager singleton
    {
        get
        {
            return CSoundManager._singleton;
        }
    }

    private void Awake()
    {
        // The most recently awakened instance becomes the static singleton.
        CSoundManager._singleton = this;
        this.Init();
    }

    private void OnDestroy()
    {
        base.StopAllCoroutines();
        this.dictSoundEffect.Clear();
        this.mapSoundHit.Clear();
    }

    private void Init()
    {
        // Music plays on the AudioSource of this same GameObject, so one must be attached.
        this.audioSoundBG = base.gameObject.GetComponent<AudioSource>();
        this.InitAssetsLoadLimit();
    }

    public void InitAssetsLoadLimit()
    {
        // Definition type 0 gets the higher threshold of 80 loads between unloads; any other type
        // gets 30.
        if ((int)SystemCheck.GetSystemDefinitionType() == 0)
        {
            this.nSoundLoadLimit = CSoundManager.UNLOAD_UNUSED_ASSETS_HIGH;
        }
        else
        {
            this.nSoundLoadLimit = CSoundManager.UNLOAD_UNUSED_ASSETS_NORMAL;
        }
    }

    private void CreateStaticSoundEffect()
    {
        if (this.goStaticSoundEffect == null)
        {
            this.goStaticSoundEffect = new GameObject("goStaticSoundEffect");
            this.goStaticSoundEffect.transform.parent = base.transform;
            this.audioStaticSourceEffect = this.goStaticSoundEffect.AddComponent<AudioSource>();
            UnityEngine.Object.DontDestroyOnLoad(this.goStaticSoundEffect);
        }
        // Recovers the AudioSource if the reference is lost while the GameObject still exists.
        if (this.audioStaticSourceEffect == null && this.goStaticSoundEffect != null)
        {
            this.audioStaticSourceEffect = this.goStaticSoundEffect.GetComponent<AudioSource>();
        }
    }

    public bool sound
    {
        get
        {
            return this.bSound;
        }
        set
        {
            // Turning sound on replays the remembered track, and does nothing if no track was ever
            // requested. Turning it off stops playback and drops the clip, so the next play
            // reloads the bundle.
            this.bSound = value;
            if (this.bSound)
            {
                this.PlayMusic();
            }
            else
            {
                this.StopMusic();
            }
            // Dispatched on every assignment, even when the value does not change.
            EventDispatcher.GameWorld.DispatchEvent("soundSettingChange", new object[0]);
        }
    }

    public bool soundEffect
    {
        get
        {
            return this.bSoundEffect;
        }
        set
        {
            this.bSoundEffect = value;
            EventDispatcher.GameWorld.DispatchEvent("soundSettingChange", new object[0]);
        }
    }

    private void AddSoundLoadHit(string strName)
    {
        if (this.mapSoundHit.ContainsKey(strName))
        {
            this.mapSoundHit[strName]++;
        }
        else
        {
            this.mapSoundHit.Add(strName, 1);
        }
    }

    public void PlayMusic()
    {
        this.PlayMusic(this.strNameBG);
    }

    public void PlaySocialMusic(int nMapID)
    {
        // {0:d} prints the integer in decimal, so map 3 gives "socialMusic3".
        string strFileName = string.Format("socialMusic{0:d}", nMapID);
        this.PlayMusic(strFileName);
    }

    public void PlayMusic(string strFileName)
    {
        // An empty name is ignored. A null name would throw here.
        if (strFileName.Length <= 0)
        {
            return;
        }
        // The same track already loaded and playing is left alone, so it does not restart.
        if (strFileName.Equals(this.strNameBG) && this.audioClipBG != null && this.audioSoundBG.isPlaying)
        {
            return;
        }
        // On a new name, or after StopMusic dropped the clip, the track is reloaded. The
        // AudioSource keeps playing the old clip until the load completes, and keeps it for good
        // if the load fails.
        if (!strFileName.Equals(this.strNameBG) || this.audioClipBG == null)
        {
            this.audioClipBG = null;
            this.strNameBG = strFileName;
            base.StartCoroutine(this.LoadMusic(this.strNameBG));
        }
        // Only reached with a clip for the same track that is loaded but not playing, which
        // happens for example after sound was muted. It replays without reloading.
        if (null != this.audioClipBG)
        {
            this.OnPlayMusic();
        }
    }

    public void StopMusic()
    {
        if (null != this.audioSoundBG)
        {
            this.audioSoundBG.Stop();
            // Clearing the clip forces the next PlayMusic to load the bundle again.
            this.audioClipBG = null;
        }
    }

    private IEnumerator LoadMusic(string strFileName)
    {
        string strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath(string.Format("Sound/Music/{0}.assetbundle", strFileName));
        WWW www = new WWW(strPath);
        yield return www;
        // A failed download or a missing bundle ends quietly, with no retry.
        if (www.error != null)
        {
            yield break;
        }
        if (null == www.assetBundle)
        {
            yield break;
        }
        AudioClip audioClip = www.assetBundle.mainAsset as AudioClip;
        // A finished load for a track that was later replaced is dropped, so it cannot overwrite
        // audioClipBG.
        if (audioClip != null && strFileName.Equals(this.strNameBG))
        {
            this.audioClipBG = audioClip;
            this.OnPlayMusic();
        }
        // Unload(false) frees the bundle but keeps the AudioClip taken from it alive for playback.
        www.assetBundle.Unload(false);
        www.Dispose();
        yield break;
    }

    private void OnPlayMusic()
    {
        if (null == this.audioClipBG)
        {
            return;
        }
        // When sound is off the clip stays loaded but is not played, so re-enabling sound can
        // replay it without loading.
        if (null != this.audioSoundBG && this.sound)
        {
            this.audioSoundBG.clip = this.audioClipBG;
            this.audioSoundBG.Play();
        }
    }

    public void PlayEffect(string strFileName)
    {
        // Volume is in thousandths, so 1000 is full volume and 500 becomes 0.5 at playback.
        this.PlayEffect(strFileName, 1000);
    }

    public void PlayEffect(string strFileName, int nVolume)
    {
        this.AddSoundLoadHit(strFileName);
        if (!this.soundEffect)
        {
            return;
        }
        this.OnPlayEffect(strFileName, nVolume, false);
    }

    public void PlayStaticEffect(string strFileName)
    {
        this.PlayStaticEffect(strFileName, 1000);
    }

    public void PlayStaticEffect(string strFileName, int nVolume)
    {
        this.AddSoundLoadHit(strFileName);
        if (!this.soundEffect)
        {
            return;
        }
        // The shared static source must exist before OnPlayEffect, whose static path returns early
        // without it.
        this.CreateStaticSoundEffect();
        this.strStaticEffect = strFileName;
        this.OnPlayEffect(strFileName, nVolume, true);
    }

    public void StopStaticEffect()
    {
        this.strStaticEffect = string.Empty;
        if (null != this.goStaticSoundEffect && null != this.audioStaticSourceEffect)
        {
            this.audioStaticSourceEffect.Stop();
        }
    }

    private IEnumerator LoadEffect(string strFileName, int nVolume, bool bStatic)
    {
        string strPath = Singleton<CVersionManager>.singleton.GetWWWFilePath(string.Format("Sound/Effect/{0}.assetbundle", strFileName));
        WWW www = new WWW(strPath);
        yield return www;
        if (www.error != null)
        {
            yield break;
        }
        if (null == www.assetBundle)
        {
            yield break;
        }
        AudioClip audioClip = www.assetBundle.mainAsset as AudioClip;
        if (audioClip != null)
        {
            // If two loads for one name are in flight, the second finds the key already present,
            // skips caching, but still plays.
            if (!this.dictSoundEffect.ContainsKey(strFileName))
            {
                bool bCacheTexture = false;
                // While fewer than 10 clips are cached, every loaded clip is cached.
                if (this.dictSoundEffect.Count < CSoundManager.MAX_UIRESIFNO_CACHE_AMOUNT)
                {
                    bCacheTexture = true;
                }
                else
                {
                    // The key is present because PlayEffect or PlayStaticEffect added the hit
                    // before the load started.
                    int nCountHit = this.mapSoundHit[strFileName];
                    // Takes the first cached entry, in dictionary order, with strictly fewer hits.
                    // Example: the new clip has 3 hits and the entries met in order have 5 and 2;
                    // the 2-hit entry is evicted. If no entry has fewer hits, the clip is played
                    // but not cached.
                    foreach (KeyValuePair<string, CSoundEffectInfo> kv in this.dictSoundEffect)
                    {
                        int nCountHitCur = 0;
                        if (this.mapSoundHit.ContainsKey(kv.Key))
                        {
                            nCountHitCur = this.mapSoundHit[kv.Key];
                        }
                        if (nCountHitCur < nCountHit)
                        {
                            bCacheTexture = true;
                            this.dictSoundEffect.Remove(kv.Key);
                            // Breaking right after Remove is required, because changing a
                            // Dictionary during foreach makes the next step of the loop throw.
                            break;
                        }
                    }
                }
                if (bCacheTexture)
                {
                    CSoundEffectInfo soundEffectInfo = new CSoundEffectInfo();
                    soundEffectInfo.audioClip = audioClip;
                    this.dictSoundEffect[strFileName] = soundEffectInfo;
                }
            }
            // The fresh clip plays whether or not it was cached.
            this.OnPlayEffect(audioClip, nVolume, bStatic);
        }
        www.assetBundle.Unload(false);
        www.Dispose();
        yield break;
    }

    private void OnPlayEffect(string strFileName, int nVolume, bool bStatic)
    {
        // A cache hit plays at once and does not count toward the unload threshold.
        if (this.dictSoundEffect.ContainsKey(strFileName))
        {
            CSoundEffectInfo soundEffectInfo = this.dictSoundEffect[strFileName];
            this.OnPlayEffect(soundEffectInfo.audioClip, nVolume, bStatic);
            return;
        }
        base.StartCoroutine(this.LoadEffect(strFileName, nVolume, bStatic));
        this.nSoundLoadCount++;
        // With a limit of 30, the 30th cache-miss load resets the counter and asks CGameApp to
        // unload memory.
        if (this.nSoundLoadCount != 0 && this.nSoundLoadCount >= this.nSoundLoadLimit)
        {
            this.nSoundLoadCount = 0;
            CGameApp.singleton.TryToUnloadMemory();
        }
    }

    private void OnPlayEffect(AudioClip audioClip, int nVolume, bool bStatic)
    {
        if (!bStatic)
        {
            // One GameObject per play lets overlapping effects sound together. Each object is
            // destroyed after the clip length in seconds.
            GameObject goAudio = new GameObject("Audio:" + audioClip.name);
            goAudio.transform.parent = base.transform;
            AudioSource audioSource = goAudio.AddComponent<AudioSource>();
            audioSource.clip = audioClip;
            audioSource.volume = (float)nVolume / 1000f;
            audioSource.loop = false;
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            audioSource.Play();
            UnityEngine.Object.Destroy(goAudio, audioClip.length);
        }
        else
        {
            if (null == this.audioStaticSourceEffect)
            {
                return;
            }
            // Stopping before swapping the clip makes a new static effect replace the one still
            // playing.
            this.audioStaticSourceEffect.Stop();
            this.audioStaticSourceEffect.clip = audioClip;
            this.audioStaticSourceEffect.volume = (float)nVolume / 1000f;
            this.audioStaticSourceEffect.loop = false;
            this.audioStaticSourceEffect.rolloffMode = AudioRolloffMode.Linear;
            this.audioStaticSourceEffect.Play();
        }
    }

    /// <summary>
    /// The wrappers pass literal names that equal CSoundEffectDefine values, so renaming a constant
    /// there does not change them.
    /// </summary>
    public void PlayLuckDrawEquipmentEffect()
    {
        this.PlayEffect("award_equipment");
    }

    public void PlayGetEquipmentNormalEffect()
    {
        this.PlayEffect("get_equipment_normal");
    }

    public void PlayGetEquipmentRareEffect()
    {
        this.PlayEffect("get_equipment_rare");
    }

    public void PlayLuckDrawRoleEffect()
    {
        this.PlayEffect("award_hero");
    }

    public void PlayGetRoleNormalEffect()
    {
        this.PlayEffect("get_hero_normal");
    }

    public void PlayGetRoleRareEffect()
    {
        this.PlayEffect("get_hero_rare");
    }

    public void PlayGetItemEffect()
    {
        this.PlayEffect("award_money");
    }

    public void PlayUseItemEffect()
    {
        this.PlayEffect("common_user_item");
    }

    public void PlayActiveMeaningEffect()
    {
        this.PlayEffect("active_meaning");
    }

    public void PlayUpgradeMeaningEffect()
    {
        this.PlayEffect("upgrade_meaning");
    }

    public void PlayChooseRoleEffect()
    {
        this.PlayEffect("choose_hero");
    }

    public void PlayUpgradeSuccessEffect()
    {
        this.PlayEffect("common_upgrade");
    }

    public void PlayBattleWinEffect()
    {
        // Battle results use the static channel, so a new result sound cuts off an earlier one
        // instead of overlapping it.
        this.PlayStaticEffect("battle_win");
    }

    public void PlayBattleLostEffect()
    {
        this.PlayStaticEffect("battle_lost");
    }

    public void PlayLevelUpEffect()
    {
        this.PlayEffect("user_lvlup");
    }

    public void PlayDropMoneyEffect()
    {
        this.PlayEffect("drop_money");
    }

    public void PlayDropItemEffect()
    {
        this.PlayEffect("drop_item");
    }

    public void PlayDuplicateListEffect()
    {
        this.PlayEffect("duplicate_list");
    }

    public void PlayWorldCityClickEffect()
    {
        this.PlayEffect("world_building");
    }

    public void PlayGamePlayMenuClickEffect()
    {
        this.PlayEffect("main_menu_btn");
    }

    public void PlayPageChangeEffect()
    {
        this.PlayEffect("commerce_click_tab");
    }

    public void PlayMenuChangeEffect()
    {
        this.PlayEffect("common_click_tab");
    }

    public void PlayOKButtonClickEffect()
    {
        this.PlayEffect("common_click");
    }

    public void PlayCancelButtonClickEffect()
    {
        this.PlayEffect("common_click");
    }

    public void PlaySweepEffect()
    {
        this.PlayEffect("fast_duplicate");
    }

    public void PlayBattleEffect()
    {
        this.PlayEffect("common_battle");
    }

    public void PlayWarringEffect()
    {
        this.PlayEffect("common_sound_effect");
    }

    public void PlayPanelOpenEffect()
    {
    }

    public void PlayFunOpenEffect()
    {
        this.PlayEffect("active_meaning");
    }

    public void PlayShowAwardPanelEffect()
    {
        this.PlayEffect("award_item");
    }

    public void PlayDuplicateStarEffect()
    {
        this.PlayEffect("duplicate_star");
    }
}
