using UnityEngine;

namespace SelbeRio.Visual
{
    /// <summary>
    /// A bar whose length follows precentage, from 0 (empty) to 100 (full), by scaling it along x.
    /// </summary>
    public class ScalingBar : MonoBehaviour
    {
        [SerializeField]
        private Transform _bar;

        private float _precentage;

        public float precentage
        {
            get
            {
                return this._precentage;
            }
            set
            {
                this._precentage = value;
                Vector3 scale = this._bar.localScale;
                scale.x = value / 100f;
                this._bar.localScale = scale;
            }
        }
    }
}
