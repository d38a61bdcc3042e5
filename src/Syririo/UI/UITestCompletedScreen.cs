/*
 * Result screen shown when a test ends. Show resets the continue button to zero scale, turns on
 * the fireworks, starts a scale-in that wires up the button once it finishes, and fills the
 * message from an args string of the form correct-total. Continuing, through either the button or
 * a click low on the screen, raises OnContinueClick and then hides the screen. _lockEvents keeps
 * the screen-click path closed during the scale-in and after one click.
 */
using System;
using System.Collections;

using Scripts.Syririo.UI;
using Scripts.Syririo.UI.Base;

using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using TMPro;

namespace Syririo.UI
{
    public class UITestCompletedScreen : UIAbstractScreen
    {
        public GameObject _fireworks;
        public event UnityEngine.Events.UnityAction OnContinueClick;
        public Sprite roButtonSprite;
        public Sprite mateButtonSprite;
        public Image buttonImage;
        public Button continueButton;
        [SerializeField] private TMP_Text _msgText;
        private bool _lockEvents;

        public override void Hide()
        {
            base.Hide();
        }

        public override void Show(object args)
        {
            base.Show(null);
            ResetPanel();
            this.StartCoroutine(ShowCoroutine());
            _fireworks.SetActive(true);

            // A string like "7-10" splits into "7" and "10"; both parse, so the message uses 7 and
            // 10, and any parts after the second are ignored. "7" alone, non-numbers, or a leading
            // minus as in "-3-10" (whose first part is empty) log a warning and leave the text
            // unchanged.
            if (args != null)
            {
                string argsString = args as string;
                if (argsString != null)
                {
                    string[] splittedArgs = argsString.Split('-');
                    if (splittedArgs.Length >= 2 &&
                        int.TryParse(splittedArgs[0], out int correctAnswers) &&
                        int.TryParse(splittedArgs[1], out int totalQuestions))
                    {
                        string msg = "<u>Ai finalizat testul.</u>\n";
                        msg += string.Format("<b>Ai răspuns corect la {0} din {1} de întrebări.</b>", correctAnswers, totalQuestions);

                        _msgText.text = msg;
                    }
                    else
                    {
                        Debug.LogWarning("Invalid arguments format.");
                    }
                }
                else
                {
                    Debug.LogWarning("Arguments are null or not in the expected format.");
                }
            }
            else
            {
                Debug.LogWarning("Arguments are null or not in the expected format.");
            }
        }


        private IEnumerator ShowCoroutine()
        {
            // Closes the screen-click path in Update until the scale-in finishes.
            this._lockEvents = true;
            this.continueButton.interactable = false;
            // Clearing the listeners first keeps repeated Show calls from stacking more than one
            // Continue listener.
            this.continueButton.onClick.RemoveAllListeners();
            // Waits for the DOTween scale from 0 to 1 over 0.25 s before the button becomes
            // usable.
            yield return
                this.continueButton.transform.DOScale(1, 0.25f).From(0).SetEase(Ease.OutBack)
                    .WaitForCompletion();
            this.continueButton.interactable = true;
            this.continueButton.onClick.AddListener(this.Continue);
            this._lockEvents = false;
        }

        private void ResetPanel()
        {
            this.continueButton.transform.localScale = Vector3.zero;
        }

        private void Continue()
        {
            OnContinueClick?.Invoke();
            this.Hide();
        }

        private void Update()
        {
            if (IsHidden || _lockEvents)
            {
                return;
            }

            // The mouse is mapped to world space through EDUCam's camera, and only clicks at or
            // below world y 4 count.
            if (SelbeRio.Common.EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition).y <= 4)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    this._lockEvents = true;
                    Continue();
                }
            }
        }
    }
}
