/// <summary>
/// Per-type singleton for the game's managers and data holders (NetworkMgr, CSceneManager, the
/// C*Data classes ...). The first singleton access creates the instance; ReleaseInstance drops it,
/// and the next access creates a new one. Sibling of SingletonConfig, without the config loading.
/// </summary>
public class Singleton<T> where T : new()
{
    static T this_obj;

    static bool IsCreate = false;

    static public T singleton
    {
        get
        {
            // IsCreate is set before the constructor runs, so an access from inside the
            // constructor gets null instead of building a second instance.
            if (false == IsCreate)
            {
                IsCreate = true;

                this_obj = new T();
            }

            return this_obj;
        }
    }

    /// <summary>
    /// The next singleton access creates a new instance.
    /// </summary>
    static public void ReleaseInstance()
    {
        this_obj = default(T);

        IsCreate = false;
    }
}
