using UnityEngine;

namespace SelbeRio.Visual
{
    /// <summary>
    /// A bar whose length follows percentage, from 0 (empty) to 100 (full), by scaling it along x.
    /// </summary>
    public class ScalingBar : MonoBehaviour
    {
        [SerializeField]
        private Transform _bar;

        private float _percentage;

        public float percentage
        {
            get
            {
                return this._percentage;
            }
            set
            {
                this._percentage = value;
                Vector3 scale = this._bar.localScale;
                scale.x = value / 100f;
                this._bar.localScale = scale;
            }
        }
    }
}
