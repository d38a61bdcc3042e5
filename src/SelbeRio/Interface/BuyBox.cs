using DG.Tweening;
using UnityEngine;

namespace SelbeRio.Interface
{
    /// <summary>
    /// The offer to buy the full game. It only shows the offer: no store is called, so the demo
    /// stays a demo.
    /// </summary>
    public class BuyBox : MonoBehaviour
    {
        public void Activate()
        {
            this.transform.DOScale(1, 0.25f).From(0).SetEase(Ease.OutBack);
        }
    }
}
