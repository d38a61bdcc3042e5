/*
 * Builds a black overlay sprite sized to the main camera's view, then fades it with DOTween inside
 * a coroutine, raising FadeEvent when it is fully opaque and again when it is clear, so listeners
 * can change what is behind it while it covers the screen.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace SelbeRio.Visual.FadeScreen
{
    public enum FadeState
    {
        INVISIBLE,
        VISIBLE
    }

    /// <summary>
    /// A full-screen black sprite that fades in and out and reports each end state through
    /// FadeEvent.
    /// </summary>
    public class FadeScreen : MonoBehaviour
    {
        public event UnityAction<FadeScreen, FadeState> FadeEvent;

        private SpriteRenderer _renderer;

        public static FadeScreen CreateFadeScreen(FadeState state, string sortingLayer)
        {
            FadeScreen fadeScreen = new GameObject("FadeScreen").AddComponent<FadeScreen>();
            // The renderer has to exist before Alpha is set, because Alpha reads and writes it.
            fadeScreen._renderer = fadeScreen.gameObject.AddComponent<SpriteRenderer>();
            fadeScreen._renderer.sortingLayerName = sortingLayer;
            fadeScreen.Alpha = state == FadeState.VISIBLE ? 1f : 0f;

            // Covers the whole view of the main camera.
            Camera camera = Camera.main;
            // Without a main camera the overlay stays where it was created, with scale 1.
            if (camera != null)
            {
                // orthographicSize is half the view height. For example, size 5 on a 1920x1080
                // screen gives a height of 10 and a width of about 17.78.
                float height = camera.orthographicSize * 2f;
                fadeScreen.transform.position = new Vector3(camera.transform.position.x, camera.transform.position.y, 0f);
                fadeScreen.transform.localScale = new Vector3(height * Screen.width / Screen.height, height, 1f);
            }
            return fadeScreen;
        }

        private float Alpha
        {
            get { return _renderer.color.a; }
            // Every write sets the colour to black, so only the alpha ever changes.
            set { _renderer.color = new Color(0f, 0f, 0f, value); }
        }

        /// <summary>
        /// Fades in over fade seconds, raises VISIBLE, holds, fades out and raises INVISIBLE.
        /// </summary>
        public void FadeInOut(float fade, float hold)
        {
            this.StartCoroutine(FadeInOutCoroutine(fade, hold));
        }

        private IEnumerator FadeInOutCoroutine(float fade, float hold)
        {
            // WaitForCompletion holds the coroutine until the tween ends, so VISIBLE is raised
            // only once the screen is fully black.
            yield return DOTween.To(() => Alpha, a => Alpha = a, 1f, fade).WaitForCompletion();
            FadeEvent?.Invoke(this, FadeState.VISIBLE);
            yield return new WaitForSeconds(hold);
            yield return DOTween.To(() => Alpha, a => Alpha = a, 0f, fade).WaitForCompletion();
            FadeEvent?.Invoke(this, FadeState.INVISIBLE);
        }
    }
}
