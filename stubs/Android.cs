// Stand-in for Unity's Java bridge (AndroidJavaClass) and for the Android side of the game: Unity's
// UnityPlayer.UnitySendMessage and the ad/billing/analytics SDK class com.xstargame.sdk.U3dPlugin.
// A plain replacement so that the project's code runs outside Android. Not the SDK's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>Calls the static methods of the stand-in class that has the given Java name.</summary>
    public class AndroidJavaClass
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Call(methodName, args); }

        object Call(string methodName, object[] args)
        {
            var m = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            if (m == null || m.GetParameters().Length != args.Length)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.Message); }
        }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        /// <summary>Calls the method on the named object at the start of the next frame.</summary>
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            StandIn.Post(() =>
            {
                var go = GameObject.Find(gameObjectName);
                if (go == null) Debug.Log("UnitySendMessage: 找不到 " + gameObjectName);
                else go.SendMessage(methodName, message);
            });
        }
    }
}

namespace com.xstargame.sdk
{
    /// <summary>
    /// The SDK's states come from a settings file (lines such as "126=1,30,0,90"; an unlisted code
    /// answers "0"; "company=..." is the company name handed over on init). Ads, init, quit and more
    /// games end as done: the same code comes back to UnityCallSDK.SDKCallU3D on the next frame.
    /// Billing answers unpaid: purchases get no reply.
    /// </summary>
    public static class U3dPlugin
    {
        public static string statesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sdk-states.txt");
        /// <summary>The codes received by U3dCallIOS, in order.</summary>
        public static readonly List<string> calls = new List<string>();
        /// <summary>The analytics events received: type, content and event.</summary>
        public static readonly List<string[]> events = new List<string[]>();
        static readonly string[] billing = { "1", "2", "3", "4", "700" };

        static string State(string key)
        {
            var line = File.Exists(statesPath) ? File.ReadAllLines(statesPath).FirstOrDefault(l => l.StartsWith(key + "=")) : null;
            return line == null ? null : line.Substring(key.Length + 1).Trim();
        }

        public static string U3dCallIOSBackString(string code, string p1, string p2)
        {
            return State(code) ?? "0";
        }

        public static void U3dCallIOS(string code, string p1, string p2)
        {
            calls.Add(code);
            if (billing.Contains(code)) { Debug.Log("SDK: 支付未完成 " + code); return; }
            if (code == "111") { Application.Quit(); return; }
            var company = code == "800" ? State("company") : null;
            if (company != null) com.unity3d.player.UnityPlayer.UnitySendMessage("UnityCallSDK", "GetCompanyName", company);
            com.unity3d.player.UnityPlayer.UnitySendMessage("UnityCallSDK", "SDKCallU3D", code);
        }

        public static void getGameProgress(string type, string content, string eventName)
        {
            Debug.Log("SDK 统计: " + type + " | " + content + " | " + eventName);
            events.Add(new[] { type, content, eventName });
        }
    }
}
