/*
 * Runs one category tile on the main interface. Start hooks mouse events, turns on global
 * mouse-move capture so hover events arrive, and after half a second animates the progress bar
 * from the percentage saved under the category's name. Clicks toggle a checkmark that IsChecked
 * mirrors. A non-owner clicking any tile other than "substantiv" instead raises OnCategoryClick
 * with the object's name. Hover swaps the normal and highlight objects only for owners, and never
 * on the "substantiv" tile.
 */
using DG.Tweening;
using SelbeRio.Events;
using SelbeRio.Interface;
using SelbeRio.Visual;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Scripts.Syririo.Interface
{
	public class ClickableCategory : MonoBehaviour
	{
		[SerializeField]
		private GameObject _normalState;

		[SerializeField]
		private GameObject _highlightState;

		[SerializeField]
		private ScalingBar _progressBar;

		[SerializeField]
		private GameObject _checkmark;

		[SerializeField]
		private Category _category;

		/// <summary>
		/// Editor-visible copy of the checkmark state. It is only written by the click handler.
		/// </summary>
		[SerializeField]
		[ReadOnly]
		private bool _isChecked;
		public event UnityAction<string> OnCategoryClick;
		public bool IsChecked
		{
			get
			{
				return this._isChecked;
			}
			private set
			{
				this._isChecked = value;
			}
		}

		public Category Category
		{
			get
			{
				return this._category;
			}
			private set
			{
				this._category = value;
			}
		}


		private IEnumerator Start()
		{
			this.gameObject.AddComponent<MouseEventSystem>().MouseEvent += this.HandleMouseEvent;
			MouseEventProccessor.Instance.captureMouseMoveEvents = true;
			yield return new WaitForSeconds(0.5f);
			this.SetCategoryProgress();
		}

		/// <summary>
		/// Only false has an effect: it grays out the normal-state object. Passing true does not
		/// remove a grayscale added earlier.
		/// </summary>
		public void SetState(bool state)
		{
			if (!state)
			{
				this._normalState.AddComponent<EDUGrayscale>();
			}
		}

		private void SetCategoryProgress()
		{
			// The saved value is clamped, so a stored 130 animates to 100 and a missing key
			// animates to 0.
			int progress = Mathf.Clamp(PlayerPrefs.GetInt(this._category.ToString(), 0), 0, 100);
			DOTween.To(() => this._progressBar.percentage, delegate(float p)
			{
				this._progressBar.percentage = p;
			}, progress, 2f).From(0f).SetEase(Ease.OutQuad);
		}
		private void HandleMouseEvent(GameObject target, MouseEventType type)
		{
			switch (type)
			{
				case MouseEventType.CLICK:
					// The "substantiv" tile skips the ownership check, so it stays selectable for
					// every user.
					if (base.gameObject.name != "substantiv")
					{
						if (!MainInterface.ownsGame)
						{
							UnityAction<string> onCategoryClick =
								this.OnCategoryClick;
							if (onCategoryClick != null)
							{
								onCategoryClick(base.gameObject.name);
							}
							return;
						}
					}
					// The new state is the inverse of the checkmark's current visibility, so each
					// click toggles it.
					this.IsChecked = !this._checkmark.activeSelf;
					this._checkmark.SetActive(this.IsChecked);
					return;
				case MouseEventType.OVER:
					if (MainInterface.ownsGame && base.gameObject.name != "substantiv")
					{
						this.ToggleGameObjectState(this._normalState, false);
						this.ToggleGameObjectState(this._highlightState, true);
					}
					return;
				// EXIT falls through to the block after the switch, which restores the normal
				// look.
				case MouseEventType.EXIT:
					break;
				default:
					return;
			}
			if (MainInterface.ownsGame)
			{
				if (base.gameObject.name != "substantiv")
				{
					this.ToggleGameObjectState(this._normalState, true);
					this.ToggleGameObjectState(this._highlightState, false);
				}
			}
		}
		/// <summary>
		/// Skips the call when the object is null or already in the requested state.
		/// </summary>
		private void ToggleGameObjectState(UnityEngine.GameObject gameObject, bool state)
		{
			if (gameObject != null && gameObject.activeSelf != state)
			{
				gameObject.SetActive(state);
			}
		}
	}
}
