// Stand-in for Unity's UI, Events and SceneManagement parts: only what the game's scripts call.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // Unloads at once and loads nothing, unlike Unity, which loads the scene in the next
            // frame.
            foreach (var g in GameObject.All.ToArray())
                if (!g.kept)
                    Object.Destroy(g);
            active.name = sceneName;
            Debug.Log("scene: " + sceneName);
        }
    }
}
