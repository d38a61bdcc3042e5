/*
 * Results overlay showing how much of the question pool has been used. Show makes the reset button
 * visible only to owners and computes the share of used items in the question map. It then
 * animates the bar over 2 s while a coroutine counts the number up. Reset deletes all PlayerPrefs
 * and reloads "Interface", and close goes through the base Hide.
 */
using DG.Tweening;
using SelbeRio.Events;
using SelbeRio.Interface;
using SelbeRio.Interface.Navigation;
using SelbeRio.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Syririo.Utils;
using Scripts.Syririo.Interface;
using Scripts.Syririo.UI.Base;
using UnityEngine;



namespace Scripts.Syririo.UI
{
	public class UIResultsScreen : UIAbstractScreen
	{
		[SerializeField]
		private QuestionsMap questionMap;

		[SerializeField]
		private GameObject _closeButton;

		[SerializeField]
		private GameObject _resetButton;

		[SerializeField]
		private ScalingBar progressBar;

		[SerializeField]
		private ObjectSequenceNumberDisplay percentageNumber;
		private void Start()
		{
			this._closeButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.CloseResultsScreen;
			this._resetButton.AddComponent<MouseEventSystem>().MouseEvent += this.DoReset;
		}
		private void DoReset(GameObject target, MouseEventType type)
		{
			if (type != MouseEventType.CLICK)
			{
				return;
			}
			if (Navigator.getInstance().isLoading)
			{
				return;
			}
			// Clears every saved preference, not only test results, before the interface reloads.
			PlayerPrefs.DeleteAll();
			Navigator.getInstance().LoadLevel("Interface");
		}
		private void CalculateResults()
		{
			int totalCount = this.questionMap.root.testsItems.Count;
			int usedCount = (from x in this.questionMap.root.testsItems
				where x.IsUsed
				select x).Count();
			// Used items over all items as a percentage, so 15 used out of 60 gives 25.
			float percentage = (float)usedCount / totalCount * 100f;
			this.TweenScalingBar(this.progressBar, percentage);
			base.StartCoroutine(this.SetPercentageNumber(percentage));
		}
		private IEnumerator SetPercentageNumber(float targetValue)
		{
			int currentValue = 0;
			float animationDurationSecs = 2f;
			// Spreads the count over roughly 2 s: for 25 each step waits 0.08 s.
			float waitTime = animationDurationSecs / targetValue;
			// Values below 10 are set at once, rounded, with no count-up.
			if (targetValue < 10f)
			{
				this.percentageNumber.setNumber(Mathf.RoundToInt(targetValue));
				yield break;
			}
			// Counts from 0 in whole steps up to the target, so 25.5 ends on 25.
			while (currentValue <= targetValue)
			{
				this.percentageNumber.setNumber(currentValue);
				currentValue++;
				yield return new WaitForSeconds(waitTime);
			}
		}
		private void CloseResultsScreen(GameObject target, MouseEventType type)
		{
			if (type == MouseEventType.CLICK)
			{
				this.Hide();
			}
		}
		public override void Show(object args = null)
		{
			base.Show(null);
			this._resetButton.gameObject.SetActive(MainInterface.ownsGame);
			this.CalculateResults();
		}
		public override void Hide()
		{
			base.Hide();
		}
		private void TweenScalingBar(ScalingBar bar, float targetValue)
		{
			DOTween.To(() => bar.percentage, delegate(float v)
			{
				bar.percentage = v;
			}, targetValue, 2f).From(0f).SetEase(Ease.OutQuad);
		}
	}
}
