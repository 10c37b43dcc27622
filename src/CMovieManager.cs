/*
 * Plays a full-screen handheld movie from a scene object that exposes itself through a static
 * singleton: PlayMovie records an event name and stops music, a coroutine starts playback and,
 * after two end-of-frame waits, OnMovieComplete dispatches that event, restarts music and hides
 * the Movie, Camera and MovieClick children.
 */
using UnityEngine;
using System.Collections;

public class CMovieManager : MonoBehaviour
{
    GameObject objMovie;
    GameObject objCamera;
    GameObject objMovieClick;
    Camera carmeraMovie;

    string strCompleteEvent = string.Empty;   //播放完成后抛的事件

    /// <summary>
    /// 单例模式
    /// </summary>
    public static CMovieManager singleton
    {
        get
        {
            return _singleton;
        }
    }
    private static CMovieManager _singleton = null;

    void Awake()
    {
        _singleton = this;

        // These children must exist under exactly these names, or reading gameObject from a
        // missing result throws.
        objMovie = transform.FindChild("Movie").gameObject;
        objCamera = transform.FindChild("Camera").gameObject;
        objMovieClick = transform.FindChild("MovieClick").gameObject;

        carmeraMovie = objCamera.camera;
        objMovie.SetActive(false);
        objCamera.SetActive(false);
        objMovieClick.SetActive(false);
    }

    public void PlayMovie(string strFileName, string strEvent)
    {
        // Kept until the next call; a null or empty name means nothing is dispatched on
        // completion.
        strCompleteEvent = strEvent;
        CSoundManager.singleton.StopMusic();
        StartCoroutine(PlayMovie(strFileName));
    }

    IEnumerator PlayMovie(string strFileName)
    {
        string strPath = "Movie/" + strFileName;
        Handheld.PlayFullScreenMovie(strPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        OnMovieComplete();
    }

    void OnMovieComplete()
    {
        if (!string.IsNullOrEmpty(strCompleteEvent))
        {
            EventDispatcher.GameWorld.DispatchEvent(strCompleteEvent);
        }
        CSoundManager.singleton.PlayMusic();
        objMovie.SetActive(false);
        objCamera.SetActive(false);
        objMovieClick.SetActive(false);
    }
}
