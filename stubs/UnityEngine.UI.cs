// Stand-in for the Unity engine's UI, event and scene modules (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement), which are not rebuilt here: only the members that the game's scripts
// call, plus SceneManager.AddScene, through which the host registers the scenes it builds in code.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        float current;
        public float value { get { return current; } set { current = Math.Clamp(value, 0f, 1f); } }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Host: the code that builds the named scene.</summary>
        public static void AddScene(string sceneName, Action build) { scenes[sceneName] = build; }
        /// <summary>Takes effect at the end of the frame: every object but those kept on load goes.</summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
