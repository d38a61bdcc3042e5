using UnityEngine;

namespace SelbeRio.Visual
{
    /// <summary>
    /// Turns every SpriteRenderer under its object gray when added, keeping each one's alpha.
    /// </summary>
    public class EDUGrayscale : MonoBehaviour
    {
        private void Awake()
        {
            foreach (SpriteRenderer spriteRenderer in this.gameObject.GetComponentsInChildren<SpriteRenderer>(true))
            {
                float gray = spriteRenderer.color.grayscale;
                spriteRenderer.color = new Color(gray, gray, gray, spriteRenderer.color.a);
            }
        }
    }
}
