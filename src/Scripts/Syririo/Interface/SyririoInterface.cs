/*
 * Extends MainInterface with a results button and a test-start button. Start adds mouse handlers
 * to both buttons and subscribes every category tile so that a locked click opens the purchase
 * box. For owners it also clears the demo flag. Starting a test loads "TestScene" for owners, and
 * for other users only once the demo has been reached; otherwise the purchase box opens. Both
 * buttons do nothing while a level is loading or while the results screen is open.
 */
using SelbeRio.Events;
using SelbeRio.Interface;
using SelbeRio.Interface.Navigation;
using Scripts.Syririo.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Scripts.Syririo.Interface
{
	public class SyririoInterface : MainInterface
	{
		[Space]
		[Header("Syririo")]
		[SerializeField]
		private UIResultsScreen _resultsScreen;
		
		[FormerlySerializedAs("_resultsButton")]
		[SerializeField]
		private GameObject resultsButton;

		[FormerlySerializedAs("_testGenerateButton")]
		[SerializeField]
		private GameObject testGenerateButton;
		private string filePath;
		private void Start()
		{
			base.Start();
			this.resultsButton.AddComponent<MouseEventSystem>().MouseEvent += this.ShowResultsScreen;
			this.testGenerateButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.GenerateTest;
			// A demo user's click on a locked category opens the purchase box, as GenerateTest does.
			foreach (ClickableCategory category in FindObjectsOfType<ClickableCategory>())
			{
				category.OnCategoryClick += (categoryName) => { this.buyBox.gameObject.SetActive(true); this.buyBox.Activate(); };
			}
			if (ownsGame)
			{
				DemoReachedManager.RemoveDemoReached();
			}
			DemoReachedManager.GetDemoReached();
		}
		private void GenerateTest(GameObject target, MouseEventType type)
		{
			bool flag = type != MouseEventType.CLICK;
			if (!flag)
			{
				bool flag2 = Navigator.getInstance().isLoading || !this._resultsScreen.IsHidden;
				if (!flag2)
				{
					bool flag3 = !MainInterface.ownsGame;
					if (flag3)
					{
						// The "DemoReached" preference falls back to DemoReachedManager's value
						// when unset, and any nonzero value lets a non-owner start the test.
						bool flag4 = PlayerPrefs.GetInt("DemoReached", DemoReachedManager.GetDemoReached()) != 0;
						if (flag4)
						{
							Navigator.getInstance().LoadLevel("TestScene");
						}
						else
						{
							this.buyBox.gameObject.SetActive(true);
							this.buyBox.Activate();
						}
					}
					else
					{
						Navigator.getInstance().LoadLevel("TestScene");
					}
				}
			}
		}
		/// <summary>
		/// Opens the results screen only on a click while no level is loading and the screen is
		/// hidden.
		/// </summary>
		private void ShowResultsScreen(GameObject target, MouseEventType type)
		{
			if (type == MouseEventType.CLICK)
			{
				if (!Navigator.getInstance().isLoading && this._resultsScreen.IsHidden)
				{
					this._resultsScreen.Show(null);
				}
			}
		}
	}
}
