/*
 * Fills one quiz question view and reports answer clicks through OnAnswer. TemplateInit writes the
 * question text without its surrounding quotes and binds each answer button to the matching answer
 * string, showing a loaded sprite in place of text when images are used. The caller then marks
 * buttons with SetButtonState, and ResetAnswerButtons restores all of them. ShowCorrectAnswer
 * finds the button whose label equals the given answer and runs BlinkButton, which toggles the
 * same marked and reset states before calling the completion callback.
 */
using System.Collections;
using DG.Tweening;
using SelbeRio.Events;
using SelbeRio.Interface;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Scripts.Syririo.Gameplay
{
	public class QuestionTemplate : MonoBehaviour
	{
		[SerializeField]
		private TMP_Text questionText;

		[SerializeField]
		private Image questionImage;

		[SerializeField]
		private Button[] answersButton;

		[SerializeField]
		private Image[] answersImages;

		[SerializeField]
		private RectTransform _verticalLayout;

		[SerializeField]
		private Sprite _correctAnswerLayerSprite;


		[SerializeField]
		private Sprite _wrongAnswerLayerSprite;

		[SerializeField]
		private Sprite _defaultAnswerSprite;
		public event UnityAction<Button, string> OnAnswer;

		public void TemplateInit(string question, string[] answers, Sprite questionSprite = null, bool useImages = false, int questionId = 0)
		{
			SetQuestionText(question);
			SetAnswerButtons(answers, useImages, questionId);
		}

		/// <summary>
		/// With reset set, isCorrect is ignored: the default sprite returns and the button is
		/// clickable again. Otherwise the correct or wrong sprite is shown and the button is
		/// locked, so it cannot be answered twice.
		/// </summary>
		public void SetButtonState(Button target, bool isCorrect, bool reset = false)
		{
			Image image = target.GetComponent<Image>();
			if (reset)
			{
				image.sprite = this._defaultAnswerSprite;
				target.interactable = true;
				return;
			}
			image.sprite = isCorrect ? this._correctAnswerLayerSprite : this._wrongAnswerLayerSprite;
			target.interactable = false;
		}
		/// <summary>
		/// Labels are compared by exact text, including inactive children. Only the first matching
		/// button blinks. If nothing matches, onComplete is never called.
		/// </summary>
		public void ShowCorrectAnswer(string answerString, UnityAction<ParticleSystemEvent> onComplete)
		{
			foreach (Button button in answersButton)
			{
				if (button.GetComponentInChildren<TextMeshProUGUI>(true).text == answerString)
				{
					this.StartCoroutine(this.BlinkButton(button, 3, 0.5f, onComplete));
					break;
				}
			}
		}
		
		/// <summary>
		/// Strips one pair of enclosing double quotes, so "\"Hello\"" becomes "Hello". A lone quote
		/// or an unquoted string is returned unchanged.
		/// </summary>
		string RemoveQuotes(string input)
		{
			if (input.Length >= 2 && input.StartsWith("\"") && input.EndsWith("\""))
			{
				return input.Substring(1, input.Length - 2);
			}
			return input;
		}
		/// <summary>
		/// Each cycle shows the correct sprite for blinkDuration and then the reset look for the
		/// same time. With 3 blinks of 0.5 s the whole blink takes 3 s. The callback gets null in
		/// place of an event.
		/// </summary>
		private IEnumerator BlinkButton(Button button, int blinkCount, float blinkDuration, UnityAction<ParticleSystemEvent> done)
		{
			for (int i = 0; i < blinkCount; i++)
			{
				SetButtonState(button, true);
				yield return new WaitForSeconds(blinkDuration);

				SetButtonState(button, false, true);
				yield return new WaitForSeconds(blinkDuration);
			}

			// Leaves the button reset and clickable once blinking ends.
			SetButtonState(button, false, true);
			if (done != null)
			{
				done.Invoke(null);
			}
		}

		public void ResetAnswerButtons()
		{
			foreach (Button button in answersButton)
			{
				SetButtonState(button, false, true);
			}
		}
		private void SetQuestionText(string question)
		{
			this.questionText.SetText(RemoveQuotes(question));
		}


		/// <summary>
		/// answers must have at least as many entries as answersButton, because answers[k] is read
		/// for every button. Answer images are hidden first and only re-enabled for buttons that
		/// use them.
		/// </summary>
		private void SetAnswerButtons(string[] answers, bool useImages = false, int questionId = 0)
		{
			for (int i = 0; i < this.answersImages.Length; i++)
			{
				this.answersImages[i].gameObject.SetActive(false);
			}
			for (int k = 0; k < this.answersButton.Length; k++)
			{
				Button btn = this.answersButton[k];
				TMP_Text answerText = btn.GetComponentInChildren<TMP_Text>(true);
				answerText.gameObject.SetActive(true);
				answerText.SetText(answers[k]);
				btn.onClick.AddListener(delegate()
				{
					// Reads the label text at click time and passes that, not the original string.
					this.OnAnswer?.Invoke(btn, answerText.text);
				});
				if (useImages)
				{
					answerText.gameObject.SetActive(false);
					Image target = this.answersImages[k];
					target.gameObject.SetActive(true);
					// The sprite path is built from the answer text, so an answer "cat" loads
					// Resources "Images/cat".
					target.sprite = Resources.Load<Sprite>("Images/" + answerText.text);
				}
			}
		}
	}
}
