/*
 * Confirm-exit screen built on UIAbstractScreen. Start wires the yes and no buttons to raise
 * ConfirmExitAction with true and false, so subscribers get the answer as a bool. Show drops any
 * argument and shows the base screen with null.
 */
using Scripts.Syririo.UI.Base;

using UnityEngine;
using UnityEngine.UI;

namespace Scripts.Syririo.UI
{
    public class UIConfirmExitScreen : UIAbstractScreen
    {
        [SerializeField] private Button _yesButton;
        [SerializeField] private Button _noButton;

        public event UnityEngine.Events.UnityAction<bool> ConfirmExitAction;

        private void Start()
        {
            this._yesButton.onClick.AddListener( () => ConfirmExitAction?.Invoke(true));
            this._noButton.onClick.AddListener( () => ConfirmExitAction?.Invoke(false));
        }

        public override void Hide()
        {
            base.Hide();
        }

        public override void Show(object args = null)
        {
            base.Show(null);
        }
    }
}
