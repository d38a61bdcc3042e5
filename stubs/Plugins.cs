// Stand-ins for the engine's Events, UI and SceneManagement parts, for TextMeshPro (TMPro) and for
// DOTween (DG.Tweening): plain versions of the members the game calls. Not those products.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the next frame: the objects not kept are destroyed, then
    /// sceneLoaded is raised for the host to build the scene.</summary>
    public static class SceneManager
    {
        internal static string pending;
        private static Scene active;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { pending = sceneName; }

        public static Scene GetActiveScene() { return active; }

        internal static void LoadPending()
        {
            foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null && !o.keep).ToArray())
            {
                Engine.DestroyNow(go);
            }
            active = new Scene { name = pending };
            pending = null;
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            active = new Scene();
            sceneLoaded = null;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text = "";

        public void SetText(string sourceText) { text = sourceText; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, OutQuad, OutBack }

    /// <summary>Tweens a float from its value at creation to the end value, advanced by the frame loop.</summary>
    public class Tweener
    {
        internal DOSetter<float> setter;
        internal float from, to, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool active = true;

        public Tweener From(float fromValue)
        {
            from = fromValue;
            setter(from);
            return this;
        }

        internal void Update(float deltaTime)
        {
            elapsed += deltaTime;
            float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
            float u = t - 1f;
            float eased = ease == Ease.OutQuad ? t * (2f - t) : ease == Ease.OutBack ? u * u * (2.70158f * u + 1.70158f) + 1f : t;
            setter(from + (to - from) * eased);
            active = t < 1f;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            Tweener tween = new Tweener { setter = setter, from = getter(), to = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                tween.Update(deltaTime);
            }
            tweens.RemoveAll(t => !t.active);
        }
    }

    public static class TweenExtensions
    {
        public static Tweener SetEase(this Tweener tween, Ease ease)
        {
            tween.ease = ease;
            return tween;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            // Only the x scale is read as the start value, so a non-uniform scale becomes uniform
            // at the first step, unlike DOTween, which tweens each axis from its own start.
            return DOTween.To(() => target.localScale.x, s => target.localScale = new Vector3(s, s, s), endValue, duration);
        }

        /// <summary>A coroutine yields this to wait until the tween has finished.</summary>
        public static IEnumerator WaitForCompletion(this Tweener tween)
        {
            while (tween.active)
            {
                yield return null;
            }
        }
    }
}
