/*
 * Drives the gameplay HUD around GramarTestManager's events. Start wires the exit button, confirm
 * dialog, completed screen and manager callbacks, resets the sound manager and shows the first
 * question number. Each answer plays a good or bad sound and advances the local counter, and the
 * next OnAsk redraws it together with the total. When the test ends, the completed screen shows
 * the score, and its continue button leads back to the "Interface" scene through the same path as
 * a confirmed exit.
 */
using Syririo.UI;
using SelbeRio.Events;
using SelbeRio.Interface;
using SelbeRio.Sound;
using SelbeRio.Visual;
using SelbeRio.Interface.Navigation;
using Scripts.Syririo.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Scripts.Syririo.Gameplay
{
	public class UIGameplayScreen : MonoBehaviour
	{
		[SerializeField]
		private AudioClip goodFXClip;

		[SerializeField]
		private AudioClip badFXClip;

		[SerializeField]
		private GramarTestManager testManager;

		[FormerlySerializedAs("_exitButton")]
		[SerializeField]
		private GameObject exitButton;

		[FormerlySerializedAs("_confirmExitScreen")]
		[SerializeField]
		private UIConfirmExitScreen confirmExitScreen;

		[SerializeField]
		private UITestCompletedScreen testCompletedScreen;

		[SerializeField]
		private ObjectSequenceNumberDisplay questionNumberDisplay;

		[SerializeField]
		private ObjectSequenceNumberDisplay totalQuestionsDisplay;

		private SoundManager _soundManager;

		private SoundClip _goodFX;

		private SoundClip _badFX;

		/// <summary>
		/// One-based number of the question on screen, advanced by HandleAnswer and shown by
		/// SetQuestionNumber.
		/// </summary>
		private int questionIndex = 1;

		void Start()
		{
			this.exitButton.AddComponent<MouseEventSystem>().MouseEvent += this.HandleExitButtonClick;
			this.confirmExitScreen.ConfirmExitAction += this.HandleExitAction;
			this.testManager.OnAnswerDelegate += this.HandleAnswer;
			this.testManager.OnEndTest += this.HandleEndTest;
			this.testManager.OnAsk += this.SetQuestionNumber;
			this.testCompletedScreen.OnContinueClick+=this.HandleContinueClick;
			this.InitializeSoundManager();
			this.SetQuestionNumber();
		}

		private void HandleContinueClick()
		{
			this.HandleExitAction(true);

		}

		private void HandleEndTest(int correctAnswers)
		{
			// Shows the score as "correct-total", so 7 correct out of 10 items reads "7-10".
			this.testCompletedScreen.Show(string.Format("{0}-{1}", correctAnswers, this.testManager.ItemsToGive));
		}

		private void  InitializeSoundManager()
		{
			// Resets the shared sound manager before both effects are registered on the "SFX"
			// channel, so clips from an earlier scene do not stay in it.
			SoundManager.reset();
			this._soundManager = SoundManager.getInstance();
			this._goodFX = this._soundManager.addSound(this.goodFXClip, "SFX");
			this._badFX = this._soundManager.addSound(this.badFXClip, "SFX");
		}

		private void HandleAnswer(bool correct)
		{
			if (correct)
			{
				this._goodFX.Play();
			}
			else
			{
				this._badFX.Play();
			}
			// Only the counter advances here. The display redraws when the manager next raises
			// OnAsk.
			this.questionIndex++;
		}
		public void SetQuestionNumber()
		{
			this.questionNumberDisplay.setNumber(this.questionIndex);
			this.totalQuestionsDisplay.setNumber(this.testManager.ItemsToGive);

			UpdateNumberPosition();
		}

		/// <summary>
		/// Moves the number according to its digit count: 9 uses x -6.825, 10 through 99 use
		/// -6.659, and 100 or more use -6.537.
		/// </summary>
		private void UpdateNumberPosition()
		{
			if (this.questionIndex < 10)
			{
				this.questionNumberDisplay.transform.localPosition = new Vector3(-6.825f, 5.06f, 0f);
			}
			else if (this.questionIndex >= 10 && this.questionIndex < 100)
			{
				this.questionNumberDisplay.transform.localPosition = new Vector3(-6.659f, 5.06f, 0f);
			}
			else
			{
				this.questionNumberDisplay.transform.localPosition = new Vector3(-6.537f, 5.06f, 0f);
			}
		}

		/// <summary>
		/// true leaves for the "Interface" scene, and false only closes the confirmation dialog.
		/// </summary>
		private void HandleExitAction(bool exit)
		{
			if (exit)
			{
				Navigator.getInstance().LoadLevel("Interface");
				return;
			}
			this.confirmExitScreen.Hide();
		}

		/// <summary>
		/// The dialog opens only on a click while no level is loading, and only if it exists and is
		/// hidden, so repeated clicks do not reopen it.
		/// </summary>
		private void HandleExitButtonClick(GameObject target, MouseEventType type)
		{
			if (type == MouseEventType.CLICK)
			{
				if (!Navigator.getInstance().isLoading)
				{
					if (this.confirmExitScreen)
					{
						if (this.confirmExitScreen.IsHidden)
						{
							this.confirmExitScreen.Show(null);
						}
					}
				}
			}
		}
	}
}
