using UnityEngine;

namespace SelbeRio.Interface
{
    /// <summary>
    /// Base of a game's menu. ownsGame is the purchase flag: billing is not part of this build, so
    /// nothing in the program sets it and the game runs as the demo.
    /// </summary>
    public class MainInterface : MonoBehaviour
    {
        public static bool ownsGame = false;

        [SerializeField]
        protected BuyBox buyBox;

        protected void Start()
        {
            this.buyBox.gameObject.SetActive(false);
        }
    }
}
