// Stand-in for the iTween tweening plugin (not the plugin itself), written from the game's calls and
// iTween's documented behaviour. MoveTo / ScaleTo / LookTo / ShakePosition put an iTween component on
// the object; from its Start it animates the transform over "time" seconds (or at "speed" units a
// second) with Time.deltaTime (Time.unscaledDeltaTime with "ignoretimescale"), eased by "easetype"
// (linear, or the default easeOutExpo), in local space with "islocal". "path" (Vector3[]) is followed
// as a curve through its points (from the current position with "movetopath", the default), and
// "orienttopath" turns the object along its way. ShakePosition shakes by a diminishing "amount" and
// returns to where it was. At the end "oncomplete" is sent by SendMessage to "oncompletetarget"
// (default: the object) and the component removes itself. Keys are matched without regard to case
// (the game writes "onComplete"). A new tween of a kind replaces the running one of that kind.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // The curves the game names (linear) and iTween's default when "easetype" is left out (easeOutExpo).
    public enum EaseType
    {
        easeOutExpo,
        linear,
    }

    // Fraction of the path ahead that "orienttopath" looks at.
    const float LookAhead = 0.05f;

    string kind;
    Hashtable args;
    bool replaced;
    bool isLocal;
    bool ignoreTimeScale;
    EaseType ease;
    float duration;
    float elapsed;
    Vector3[] points;
    Vector3 fromScale, toScale;
    Quaternion fromRotation, toRotation;
    Vector3 shakeAmount, shakeOrigin;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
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
            if (running.kind == kind && !running.replaced)
            {
                running.replaced = true;
                Destroy(running);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = lower;
    }

    bool Flag(string key) { return args.ContainsKey(key) && (bool)args[key]; }

    // The tween takes its starting values when it starts, as iTween does.
    void Start()
    {
        isLocal = Flag("islocal");
        ignoreTimeScale = Flag("ignoretimescale");
        ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        duration = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        switch (kind)
        {
            case "move":
                Vector3 start = isLocal ? transform.localPosition : transform.position;
                if (args.ContainsKey("path"))
                {
                    Vector3[] path = (Vector3[])args["path"];
                    bool fromStart = (!args.ContainsKey("movetopath") || Flag("movetopath")) && path[0] != start;
                    points = new Vector3[path.Length + (fromStart ? 1 : 0)];
                    if (fromStart)
                        points[0] = start;
                    path.CopyTo(points, fromStart ? 1 : 0);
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
                shakeOrigin = transform.position;
                break;
        }
    }

    void Update()
    {
        if (replaced)
            return;
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(t);
        if (t < 1f)
            return;

        replaced = true;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
        }
    }

    // Robert Penner's easing equations, as a fraction of the way from 0 to 1.
    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)System.Math.Pow(2.0, -10.0 * t);
            default:
                return t;
        }
    }

    void Apply(float t)
    {
        float e = Ease(ease, t);
        switch (kind)
        {
            case "move":
                Vector3 position = PointAt(e);
                if (isLocal)
                    transform.localPosition = position;
                else
                    transform.position = position;
                if (Flag("orienttopath"))
                {
                    Vector3 ahead = PointAt(Mathf.Min(1f, e + LookAhead));
                    if (isLocal && transform.parent != null)
                        ahead = transform.parent.TransformPoint(ahead);
                    transform.LookAt(ahead);
                }
                break;
            case "scale":
                transform.localScale = fromScale + (toScale - fromScale) * e;
                break;
            case "look":
                transform.rotation = Quaternion.Slerp(fromRotation, toRotation, e);
                break;
            case "shake":
                Vector3 amount = shakeAmount * (1f - t);
                transform.position = t < 1f
                    ? shakeOrigin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z))
                    : shakeOrigin;
                break;
        }
    }

    // The point a fraction u along the curve through the points (Catmull-Rom, each section an equal
    // share of u; the ends are extended by mirroring their neighbours). Two points give a straight line.
    Vector3 PointAt(float u)
    {
        int n = points.Length;
        if (n == 1 || u >= 1f)
            return points[n - 1];
        if (n == 2)
            return points[0] + (points[1] - points[0]) * u;
        int sections = n - 1;
        int i = Mathf.Min((int)(u * sections), sections - 1);
        float v = u * sections - i;
        Vector3 a = i == 0 ? points[0] * 2f - points[1] : points[i - 1];
        Vector3 b = points[i];
        Vector3 c = points[i + 1];
        Vector3 d = i + 2 < n ? points[i + 2] : points[n - 1] * 2f - points[n - 2];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (v * v * v) + (2f * a - 5f * b + 4f * c - d) * (v * v) + (-a + c) * v + 2f * b);
    }

    // Length of the curve, summed over short straight steps.
    float PathLength()
    {
        const int steps = 20;
        int total = steps * (points.Length - 1);
        float length = 0f;
        Vector3 previous = PointAt(0f);
        for (int k = 1; k <= total; ++k)
        {
            Vector3 next = PointAt((float)k / total);
            length += Vector3.Distance(previous, next);
            previous = next;
        }
        return length;
    }
}
