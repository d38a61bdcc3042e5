/*
 * Plays the game's scenes as built by Scenes.Start, clicking labelled clickables and reading the
 * visible text from Scenes.OnScreen. Click steps one frame and, unless told otherwise, runs the
 * engine until idle. Facts change the demo allowance, PlayerPrefs and MainInterface.ownsGame, then
 * call Restart and expect those changes to be picked up by the rebuilt scenes. CurrentItem maps
 * the shown question back to its TestsItem, and MarkUsed writes the PlayerPrefs keys the game
 * reads as used questions.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.Syririo.Interface;
using SelbeRio.Interface;
using Syririo.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>The game's jobs on the scenes as the start builds them, clicked as a player would.</summary>
    public class GameTests : EngineTest
    {
        /// <summary>
        /// The text of the offer shown to demo users when they reach a locked feature.
        /// </summary>
        private const string BuyBoxText = "Cumpără jocul complet pentru toate categoriile și întrebările.";

        /// <summary>
        /// Only the first clickable with this exact label is clicked. Passing false keeps the run
        /// mid-animation so transient text can still be seen.
        /// </summary>
        private static void Click(string label, bool untilIdle = true)
        {
            Scenes.Clickables().First(c => c.label == label).click();
            Engine.Step();
            if (untilIdle)
            {
                Engine.RunUntilIdle();
            }
        }

        private static List<string> Labels() { return Scenes.Clickables().Select(c => c.label).ToList(); }

        private static string Scene() { return SceneManager.GetActiveScene().name; }

        /// <summary>
        /// Question texts are matched exactly, so this assumes no two items share the same
        /// question.
        /// </summary>
        private static TestsItem CurrentItem()
        {
            string question = Object.FindObjectsOfType<TMPro.TMP_Text>().First(t => t.name == "întrebare").text;
            return Scenes.Questions.root.testsItems.First(item => item.question == question);
        }

        private static void MarkUsed(IEnumerable<TestsItem> items)
        {
            foreach (TestsItem item in items)
            {
                // The key is the encrypted question text plus ID, and the value 1 is what makes
                // IsUsed read true.
                PlayerPrefs.SetInt(new SelbeRio.Data.Crypto().Encrypt(item.question + item.ID), 1);
            }
        }

        private static void Restart()
        {
            Engine.Reset();
            Scenes.Start();
        }

        [Fact]
        public void TestButtonFollowsTheAllowanceAndWaitsForTheResultsScreen()
        {
            Scenes.Start();
            // While the results screen is open, Test must stay on Interface; only after closing it
            // does Test load TestScene.
            Click("Rezultate");
            Click("Test");
            Assert.Equal("Interface", Scene());
            Click("Închide");
            Click("Test");
            Assert.Equal("TestScene", Scene());

            // An allowance of 0 hides nothing at start, but Test then shows the offer instead of
            // starting a round.
            PlayerPrefs.SetInt("DemoReached", 0);
            Restart();
            Assert.DoesNotContain(BuyBoxText, Scenes.OnScreen());
            Click("Test");
            Assert.Equal("Interface", Scene());
            Assert.Contains(BuyBoxText, Scenes.OnScreen());

            MainInterface.ownsGame = true;
            Restart();
            Click("Test");
            Assert.Equal("TestScene", Scene());
        }

        [Fact]
        public void CategoriesToggleForOwnersAndOfferTheFullGameToDemoUsers()
        {
            // A stored value of 40 under the category name is shown as 40% progress.
            PlayerPrefs.SetInt("verb", 40);
            Scenes.Start();
            Assert.Contains("progres verb: 40%", Scenes.OnScreen());
            Assert.Contains("progres adjectiv: 0%", Scenes.OnScreen());
            // For demo users substantiv toggles on but adjectiv does not; it stays unmarked and
            // brings up the offer.
            Click("substantiv");
            Click("adjectiv");
            Assert.Contains("✓ substantiv", Scenes.OnScreen());
            Assert.DoesNotContain("✓ adjectiv", Scenes.OnScreen());
            Assert.DoesNotContain("» adjectiv «", Scenes.OnScreen());
            Assert.Contains(BuyBoxText, Scenes.OnScreen());

            MainInterface.ownsGame = true;
            Restart();
            Click("adjectiv");
            Assert.Contains("✓ adjectiv", Scenes.OnScreen());
            Assert.Contains("» adjectiv «", Scenes.OnScreen());
            Assert.DoesNotContain(BuyBoxText, Scenes.OnScreen());
            Click("adjectiv");
            Assert.DoesNotContain("✓ adjectiv", Scenes.OnScreen());

            ClickableCategory verb = Object.FindObjectsOfType<ClickableCategory>().First(c => c.Category == Category.verb);
            SpriteRenderer normal = verb.GetComponentInChildren<SpriteRenderer>();
            // Setting the state to false from pure red must leave green at 0.299.
            normal.color = new Color(1f, 0f, 0f);
            verb.SetState(false);
            Assert.Equal(0.299f, normal.color.g, 3);
        }

        [Fact]
        public void ResultsCountUpUsedQuestionsAndOwnersCanReset()
        {
            Scenes.Start();
            // Thirteen used items are expected to read as 50% total and a score of 50.
            MarkUsed(Scenes.Questions.root.testsItems.Take(13));
            Click("Rezultate");
            Assert.Contains("progres total: 50%", Scenes.OnScreen());
            Assert.Contains("procent: 50", Scenes.OnScreen());
            // Demo users get no reset button.
            Assert.DoesNotContain("Resetează progresul", Labels());
            Click("Închide");
            Assert.DoesNotContain("Rezultate", Scenes.OnScreen());

            MainInterface.ownsGame = true;
            Restart();
            Click("Rezultate");
            // For owners, reset returns to Interface with every question unused again.
            Click("Resetează progresul");
            Assert.Equal("Interface", Scene());
            Assert.DoesNotContain("Rezultate", Scenes.OnScreen());
            Assert.DoesNotContain(Scenes.Questions.root.testsItems, item => item.IsUsed);
        }

        [Fact]
        public void RoundAsksUnseenQuestionsFirstAndScoresEachAnswer()
        {
            // An allowance of 2 limits the round to two questions. Marking all but item 72 used
            // makes 72 the only unseen one, so it must come first.
            DemoReachedManager.SetDemoReached(2);
            Scenes.Start();
            MarkUsed(Scenes.Questions.root.testsItems.Where(item => item.ID != 72));
            Click("Test");
            TestsItem first = CurrentItem();
            Assert.Equal(72, first.ID);
            Assert.Contains("imagine: carte", Scenes.OnScreen());
            Assert.Contains("întrebarea: 1", Scenes.OnScreen());
            Assert.Contains("din: 2", Scenes.OnScreen());

            // answers[0] is the correct one. Not running until idle keeps the feedback, fireworks
            // and sound on screen to be checked.
            Click(first.answers[0], false);
            Assert.Contains("[carte] ✔ corect", Scenes.OnScreen());
            Assert.Contains("*** artificii ***", Scenes.OnScreen());
            Assert.Contains("♪ sunet bun", Scenes.OnScreen());
            Engine.RunUntilIdle();
            Assert.Contains("întrebarea: 2", Scenes.OnScreen());
            Assert.DoesNotContain("*** artificii ***", Scenes.OnScreen());

            TestsItem second = CurrentItem();
            Assert.NotEqual(72, second.ID);
            // A wrong answer plays the bad sound and still reveals answers[0] as correct.
            Click(second.answers[1], false);
            Assert.Contains("♪ sunet rău", Scenes.OnScreen());
            Assert.Contains("[" + second.answers[0] + "] ✔ corect", Scenes.OnScreen());
            // Steps frame by frame until the continue button starts to appear, so the next click
            // lands during its scale-in.
            while (!Scenes.OnScreen().Contains("[Continuă]"))
            {
                Engine.Step();
            }
            // A click on the lower screen during the scale-in does not continue.
            Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(0f, -3f, 0f));
            Input.mouseButtonDown = true;
            Engine.Step();
            Engine.RunUntilIdle();
            // One of two answered correctly. Finishing the round uses up the allowance, so both
            // PlayerPrefs and the manager read 0.
            Assert.Contains("Ai finalizat testul. Ai răspuns corect la 1 din 2 de întrebări.", Scenes.OnScreen());
            Assert.True(first.IsUsed);
            Assert.Equal(0, PlayerPrefs.GetInt("DemoReached"));
            Assert.Equal(0, DemoReachedManager.GetDemoReached());

            Click("Continuă");
            Assert.Equal("Interface", Scene());
        }

        [Fact]
        public void ExitPromptHidesOnNoAndLeavesOnYes()
        {
            Scenes.Start();
            Click("Test");
            // Leaving a round first asks for confirmation; Nu only hides the prompt.
            Click("Ieșire");
            Assert.Contains("Sigur vrei să ieși din test?", Scenes.OnScreen());
            Click("Nu");
            Assert.DoesNotContain("Sigur vrei să ieși din test?", Scenes.OnScreen());
            Click("Ieșire");
            Click("Da");
            Assert.Equal("Interface", Scene());
        }

        [Fact]
        public void EachDemoAnswerLowersTheNextRoundAndOwnersKeepTwenty()
        {
            // A demo user starts with 20. One answered question lowers the stored allowance to 19,
            // and the next round offers 19 questions.
            Scenes.Start();
            Click("Test");
            Click(CurrentItem().answers[0]);
            Assert.Equal(19, PlayerPrefs.GetInt("DemoReached"));
            Assert.Equal(19, DemoReachedManager.GetDemoReached());
            Click("Ieșire");
            Click("Da");
            Click("Test");
            Assert.Contains("din: 19", Scenes.OnScreen());

            // Owners' answers do not lower the allowance, so rounds stay at 20.
            MainInterface.ownsGame = true;
            Restart();
            Click("Test");
            Click(CurrentItem().answers[0]);
            Assert.Contains("din: 20", Scenes.OnScreen());
            Assert.Equal(20, DemoReachedManager.GetDemoReached());
        }
    }
}
