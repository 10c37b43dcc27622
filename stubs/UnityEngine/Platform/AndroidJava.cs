// Stand-in for Unity's Android bridge UnityEngine.AndroidJavaObject and AndroidJavaClass (not the
// engine). The game's Java activity and its sign-in/payment SDK are not here, so:
// - Call<T>/CallStatic<T>/Get<T>/GetStatic<T> answer with the setting named after the method or
//   field (UnityEngine.StandIn.Settings.Get(name, ...)), else a default (below); a wanted
//   AndroidJavaObject (e.g. "currentActivity") is another stand-in object.
// - SDK calls that Unity code expects an answer from send it the way the Java side does with
//   UnitySendMessage: on the next frame, GameObject.Find(<"SDKObjectName", default
//   "SDKInterface">).SendMessage(callback, argument). The argument is the setting named after
//   the callback, else the default below; the SDK's packed form is a 2-digit count, then for each
//   value a 4-digit length and the value. Payment always answers unpaid (failure).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string javaName;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaName = className;
        }

        public void Call(string methodName, params object[] args) { AndroidBridge.Invoke(methodName); }

        public T Call<T>(string methodName, params object[] args) { return AndroidBridge.Answer<T>(methodName); }

        public void CallStatic(string methodName, params object[] args) { AndroidBridge.Invoke(methodName); }

        public T CallStatic<T>(string methodName, params object[] args) { return AndroidBridge.Answer<T>(methodName); }

        public T Get<T>(string fieldName) { return AndroidBridge.Answer<T>(fieldName); }

        public T GetStatic<T>(string fieldName) { return AndroidBridge.Answer<T>(fieldName); }

        public void Dispose()
        {
        }

        public override string ToString() { return javaName; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    internal static class AndroidBridge
    {
        // Answers when no setting is given: the base platform (its account field needs no
        // sign-in service, and its logout, shown in the settings, is done at once) and a fixed device.
        private static readonly Dictionary<string, string> defaultAnswers = new Dictionary<string, string>
        {
            { "GetPlatform", "9999" },
            { "GetDeviceID", "standin-device-0001" },
            { "GetDeviceName", "StandIn" },
            { "GetDeviceNameWithKochava", "StandIn" },
            { "GetChannelName", "standin" },
            { "GetSubChannelName", "standin" },
            { "GetDefaultUserAgent", "StandIn" },
            { "IsShowSDKQuitLogin", "true" },
            { "SDKLogout", "true" },
        };

        private const string Failed = "2";

        // Java method -> (callback on the SDK object, its argument when no setting gives one).
        private static readonly Dictionary<string, KeyValuePair<string, string>> callbacks = new Dictionary<string, KeyValuePair<string, string>>
        {
            { "SDKInit", new KeyValuePair<string, string>("InitSDKComplete", string.Empty) },
            { "SDKLogin", new KeyValuePair<string, string>("LoginResult", Pack(Failed, "no sign-in service")) },
            { "SDKLoginByType", new KeyValuePair<string, string>("LoginResult", Pack(Failed, "no sign-in service")) },
            { "SDKLoginVerify", new KeyValuePair<string, string>("LoginVerifyResult", Pack(Failed)) },
        };

        // The SDK's packed form of callback arguments.
        internal static string Pack(params string[] values)
        {
            string packed = values.Length.ToString("00");
            foreach (string v in values)
                packed += v.Length.ToString("0000") + v;
            return packed;
        }

        internal static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(name);

            string fallback;
            defaultAnswers.TryGetValue(name, out fallback);
            string value = Settings.Get(name, fallback);
            if (typeof(T) == typeof(string))
                return (T)(object)(value ?? string.Empty);
            if (string.IsNullOrEmpty(value))
                return default(T);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        internal static void Invoke(string methodName)
        {
            if (methodName == "SDKPay")
            {
                // Payment stays in force: there is no payment service, so it is never paid.
                Send("PayResult", Pack(Failed));
                return;
            }

            KeyValuePair<string, string> callback;
            if (callbacks.TryGetValue(methodName, out callback))
                Send(callback.Key, Settings.Get(callback.Key, callback.Value));
        }

        // UnitySendMessage: delivered on the next frame to the named object (a coroutine on
        // one of its scripts waits that frame).
        private static void Send(string method, string argument)
        {
            string objectName = Settings.Get("SDKObjectName", "SDKInterface");
            GameObject target = GameObject.Find(objectName);
            MonoBehaviour runner = target != null ? target.GetComponent<MonoBehaviour>() : null;
            if (runner == null)
            {
                Debug.LogWarning("UnitySendMessage: no object " + objectName + " for " + method);
                return;
            }
            runner.StartCoroutine(SendNextFrame(objectName, method, argument));
        }

        private static IEnumerator SendNextFrame(string objectName, string method, string argument)
        {
            yield return null;
            GameObject target = GameObject.Find(objectName);
            if (target != null)
                target.SendMessage(method, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
