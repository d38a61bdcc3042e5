/*
 * Shows an int by turning it into decimal text and mapping each character to a sprite. Its child
 * renderers are kept in a pool that only grows; extra ones are deactivated rather than removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SelbeRio.Visual
{
    /// <summary>
    /// Shows a number as a row of digit sprites, one child object a digit.
    /// </summary>
    public class ObjectSequenceNumberDisplay : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] _digitSprites;

        [SerializeField]
        private float _digitSpacing = 0.5f;

        private readonly List<SpriteRenderer> _digits = new List<SpriteRenderer>();

        public void setNumber(int number)
        {
            // Only non-negative numbers are handled, because a leading '-' would give index -3
            // below.
            string text = number.ToString();
            for (int i = 0; i < text.Length; i++)
            {
                // A new child is created only when the number has more digits than any number
                // shown before.
                if (this._digits.Count <= i)
                {
                    GameObject digit = new GameObject("digit");
                    digit.transform.SetParent(this.transform);
                    this._digits.Add(digit.AddComponent<SpriteRenderer>());
                }
                // Digits run left to right from the object's origin. For example, 123 with spacing
                // 0.5 puts the digits at x 0, 0.5 and 1.
                this._digits[i].transform.localPosition = new Vector3(i * this._digitSpacing, 0f, 0f);
                // text[i] - '0' gives the digit's value, so '7' gives 7. _digitSprites must
                // therefore hold the sprites for 0 to 9 in that order.
                this._digits[i].sprite = this._digitSprites[text[i] - '0'];
                this._digits[i].gameObject.SetActive(true);
            }
            // Digits left over from a longer number are hidden.
            for (int i = text.Length; i < this._digits.Count; i++)
            {
                this._digits[i].gameObject.SetActive(false);
            }
        }
    }
}
