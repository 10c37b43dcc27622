// Stand-in for the iTween animation library (not iTween itself), written from the game's calls:
// MoveTo / ScaleTo / LookTo / ShakePosition put a tween component on the object that moves it
// over "time" seconds (or at "speed" units a second) with Time.deltaTime (unscaled with
// "ignoretimescale"), in local space with "islocal", along "path" (Vector3[]) when given; easing
// is linear. At the end "oncomplete" is sent by SendMessage to "oncompletetarget" (default: the
// object) and the tween removes itself. A new tween of a kind replaces the running one of that kind.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    string kind;
    Hashtable args;
    float duration;
    float elapsed;
    bool isLocal;
    bool ignoreTimeScale;
    Vector3[] points;
    Vector3 fromScale, toScale;
    Quaternion fromRotation, toRotation;
    Vector3 shakeAmount, shakeOrigin;

    // Keys are matched without regard to case, as the game writes both "onComplete" and "oncomplete".
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

    public static void LookTo(GameObject target, Vector3 looktarget, float time)
    {
        Launch(target, "look", Hash("looktarget", looktarget, "time", time));
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        Launch(target, "shake", Hash("amount", amount, "time", time));
    }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        Hashtable lower = new Hashtable(args.Count);
        foreach (DictionaryEntry entry in args)
            lower[((string)entry.Key).ToLowerInvariant()] = entry.Value;
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.kind == kind)
                Destroy(running);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = lower;
        tween.Begin();
    }

    void Begin()
    {
        isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        ignoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
        duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        switch (kind)
        {
            case "move":
                Vector3 start = isLocal ? transform.localPosition : transform.position;
                if (args.ContainsKey("path"))
                {
                    Vector3[] path = (Vector3[])args["path"];
                    points = new Vector3[path.Length + 1];
                    points[0] = start;
                    path.CopyTo(points, 1);
                }
                else
                {
                    points = new Vector3[] { start, (Vector3)args["position"] };
                }
                if (!args.ContainsKey("time") && args.ContainsKey("speed"))
                    duration = PathLength() / System.Convert.ToSingle(args["speed"]);
                break;
            case "scale":
                fromScale = transform.localScale;
                toScale = (Vector3)args["scale"];
                break;
            case "look":
                fromRotation = transform.rotation;
                transform.LookAt((Vector3)args["looktarget"]);
                toRotation = transform.rotation;
                transform.rotation = fromRotation;
                break;
            case "shake":
                shakeAmount = (Vector3)args["amount"];
                shakeOrigin = transform.localPosition;
                break;
        }
    }

    void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(t);
        if (t < 1f)
            return;

        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }

    void Apply(float t)
    {
        switch (kind)
        {
            case "move":
                Vector3 position = PointAt(t);
                if (args.ContainsKey("orienttopath") && (bool)args["orienttopath"] && t < 1f)
                    transform.LookAt(PointAt(Mathf.Min(1f, t + 0.01f)));
                if (isLocal)
                    transform.localPosition = position;
                else
                    transform.position = position;
                break;
            case "scale":
                transform.localScale = Vector3.Lerp(fromScale, toScale, t);
                break;
            case "look":
                transform.rotation = Quaternion.Slerp(fromRotation, toRotation, t);
                break;
            case "shake":
                transform.localPosition = t < 1f
                    ? shakeOrigin + new Vector3(Random.Range(-shakeAmount.x, shakeAmount.x), Random.Range(-shakeAmount.y, shakeAmount.y), Random.Range(-shakeAmount.z, shakeAmount.z))
                    : shakeOrigin;
                break;
        }
    }

    // The point a fraction t of the way along the polyline, by length.
    Vector3 PointAt(float t)
    {
        float length = PathLength();
        if (length <= 0f)
            return points[points.Length - 1];
        float left = t * length;
        for (int i = 1; i < points.Length; ++i)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (left <= segment && segment > 0f)
                return Vector3.Lerp(points[i - 1], points[i], left / segment);
            left -= segment;
        }
        return points[points.Length - 1];
    }

    float PathLength()
    {
        float length = 0f;
        for (int i = 1; i < points.Length; ++i)
            length += Vector3.Distance(points[i - 1], points[i]);
        return length;
    }
}
