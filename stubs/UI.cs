// Stand-in for Unity's UI, events and scene management: a plain replacement so that the project's
// scripts run outside Unity. Scene files are not read: the start program registers code that builds
// each scene. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Text : UIBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : UIBehaviour
    {
        public Sprite sprite;
        Sprite _overrideSprite;
        public Color color = Color.white;
        /// <summary>The sprite shown: the override when one is set, else sprite.</summary>
        public Sprite overrideSprite
        {
            get { return _overrideSprite != null ? _overrideSprite : sprite; }
            set { _overrideSprite = value; }
        }
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string active = string.Empty;

        /// <summary>Registers the code that builds a scene, in place of its scene file.</summary>
        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        /// <summary>Loads the scene at the end of the frame, or at once between frames.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded");
            if (StandIn.inFrame) StandIn.pendingScene = sceneName;
            else Load(sceneName);
        }

        internal static void Load(string sceneName)
        {
            active = sceneName;
            StandIn.Build(builders[sceneName]);
        }

        public static Scene GetActiveScene() { return new Scene { name = active }; }
    }
}
