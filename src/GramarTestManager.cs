/*
 * Runs a quiz of ItemsToGive randomly chosen test items: 20 when the game is owned, otherwise the
 * remaining demo count. Each item is shown on one of two question templates with shuffled answers,
 * and a click is scored with fireworks or by revealing the correct answer. MoveToNextQuestion then
 * fades the screen; when the fade covers the screen OnFade asks the next item, and when it clears
 * clicks are allowed again. After the last item OnEndTest receives the number of correct answers.
 */
using Syririo.Utils;
using SelbeRio.Visual.FadeScreen;
using Scripts.Syririo.Gameplay;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class GramarTestManager : MonoBehaviour
{
    [Header("DEBUG")]
    [SerializeField, ReadOnly] private List<Questions> questions;

    [System.Serializable]
    public class Questions
    {
        public string question;
        public bool isUsed = false;
    }

    /// <summary>
    /// Number of questions in this run; MoveToNextQuestion also uses it as the bound for the last
    /// index.
    /// </summary>
    [field: SerializeField]
    public int ItemsToGive { get; private set; }

    [Space]
    [FormerlySerializedAs("fireworsk")]
    [SerializeField] private GameObject fireworks;
    [FormerlySerializedAs("questionTemplate_1")]
    [SerializeField] private QuestionTemplate questionTemplate1;
    [FormerlySerializedAs("questionTemplate_2")]
    [SerializeField] private QuestionTemplate questionTemplate2;
    [FormerlySerializedAs("_questionsMap")]
    [SerializeField] private QuestionsMap questionsMap;
    [FormerlySerializedAs("_testsItems")]
    [SerializeField, ReadOnly] private TestsItem[] testsItems;
    [FormerlySerializedAs("_currentTestIndex")]
    [SerializeField, ReadOnly] private int currentTestIndex = 0;
    [SerializeField, ReadOnly] private TestsItem[] selectedItems;
    [FormerlySerializedAs("_currentTestItem")]
    [SerializeField] private TestsItem currentTestItem;
    [FormerlySerializedAs("_currentQuestionTemplate")]
    [SerializeField] private QuestionTemplate currentQuestionTemplate;

    public event UnityAction<bool> OnAnswerDelegate;
    public event UnityAction<int> OnEndTest;
    public event UnityAction OnAsk;

    private FadeScreen _fadeScreen;
    /// <summary>
    /// Holds the first entry of the item's answers list, which is treated as correct before the
    /// list is shuffled for display.
    /// </summary>
    [SerializeField] private string _answer;
    /// <summary>
    /// Set false only after a correct answer and restored when the fade reaches INVISIBLE.
    /// </summary>
    private bool _canClick = true;

    private int correctAnswers;

    private void Start()
    {
        if (!SelbeRio.Interface.MainInterface.ownsGame)
        {
            // The PlayerPrefs value wins, and the encrypted backup file only supplies the default
            // when the key is missing.
            ItemsToGive = PlayerPrefs.GetInt("DemoReached", DemoReachedManager.GetDemoReached());
        }
        else
        {
            ItemsToGive = 20;
        }

        testsItems = questionsMap.root.testsItems.ToArray();
        // Selection must happen before Ask, which indexes selectedItems with currentTestIndex.
        selectedItems = GetRandomTestItems(ItemsToGive);
        _fadeScreen = FadeScreen.CreateFadeScreen(FadeState.INVISIBLE, "foreground9");
        _fadeScreen.FadeEvent += OnFade;
        Ask();

        foreach (var item in testsItems)
        {
            Questions q = new Questions();
            q.question = item.question;
            q.isUsed = item.IsUsed;
            questions.Add(q);
        }
    }

    /// <summary>
    /// VISIBLE means the screen is covered, so the next question is swapped in unseen; INVISIBLE
    /// re-enables clicking.
    /// </summary>
    private void OnFade(FadeScreen target, FadeState state)
    {
        if (state == FadeState.INVISIBLE)
        {
            _canClick = true;
        }
        else if (state == FadeState.VISIBLE)
        {
            currentQuestionTemplate.ResetAnswerButtons();
            Ask();
        }
    }

    private void Ask()
    {
        // currentTestIndex starts at 0 and is advanced only by MoveToNextQuestion, staying below
        // ItemsToGive.
        currentTestItem = selectedItems[currentTestIndex];
        _answer = currentTestItem.answers[0];
        Debug.Log("Answer: " + _answer);
        SetTemplate();
        OnAsk?.Invoke();
    }

    private void SetTemplate()
    {
        questionTemplate1.gameObject.SetActive(false);
        questionTemplate2.gameObject.SetActive(false);

        // Only the two listed template strings select the first template, and any other value,
        // including an unknown one, selects the second.
        currentQuestionTemplate = currentTestItem.template == "varianta 1" || currentTestItem.template == "varianta 1 cu grafică" ? questionTemplate1 : questionTemplate2;
        currentQuestionTemplate.gameObject.SetActive(true);

        string[] answers = currentTestItem.answers.ToArray();
        // ToArray gives a separate array, so shuffling it leaves the item's answers and _answer
        // untouched.
        SelbeRio.Common.ArrayUtils.randomize(ref answers);

        // Only the listed item IDs are flagged to show answers as images.
        bool isQuestionWithImages = Array.IndexOf(new int[] { 72, 73, 74, 75 }, currentTestItem.ID) != -1;

        Debug.Log("Question with ID: " + currentTestItem.ID + " uses images: " + isQuestionWithImages);

        currentQuestionTemplate.TemplateInit(currentTestItem.question, answers, null, isQuestionWithImages, currentTestItem.ID);
        // Subscribed again for every question; OnAnswer unsubscribes before scoring, so each
        // question reacts to a single click.
        currentQuestionTemplate.OnAnswer += OnAnswer;
    }

    private void OnAnswer(Button target, string text)
    {
        if (!_canClick)
        {
            return;
        }

        currentQuestionTemplate.OnAnswer -= OnAnswer;

        if (!SelbeRio.Interface.MainInterface.ownsGame)
        {
            // Every answered question in the demo lowers the stored count by one in both
            // PlayerPrefs and the backup file, so a count of 20 becomes 17 after three answers and
            // later runs give fewer items.
            DemoReachedManager.SetDemoReached(PlayerPrefs.GetInt("DemoReached", DemoReachedManager.GetDemoReached()) - 1);
        }

        if (text == _answer)
        {
            correctAnswers++;
            _canClick = false;

            Debug.Log("Correct");
            currentQuestionTemplate.SetButtonState(target, true, false);
            Debug.Log("Question: " + currentTestItem.question + " ID: " + currentTestItem.ID);
            // Marks the correctly answered question with 1 under an encrypted key built from its
            // text followed by its ID.
            PlayerPrefs.SetInt(new SelbeRio.Data.Crypto().Encrypt(currentTestItem.question + currentTestItem.ID), 1);

            fireworks.SetActive(true);

            // The two second delay leaves the fireworks visible before advancing.
            this.Invoke(nameof(MoveToNextQuestion), 2f);
        }
        else
        {
            Debug.Log("Wrong");
            // On a wrong answer, advancing waits for the template's callback after it reveals the
            // correct answer.
            currentQuestionTemplate.ShowCorrectAnswer(_answer, _ => { MoveToNextQuestion(); });
        }

        // Raised in both branches with whether the clicked text matched the stored answer.
        OnAnswerDelegate?.Invoke(text == _answer);
    }

    public void MoveToNextQuestion()
    {
        fireworks.SetActive(false);

        // With ItemsToGive 20, indices run from 0 to 19; at index 19 no fade starts and OnEndTest
        // fires instead.
        if (currentTestIndex < ItemsToGive - 1)
        {
            Debug.Log("Give new question");
            currentTestIndex++;

            // The fade's VISIBLE callback calls Ask for the new index.
            _fadeScreen.FadeInOut(0.7f, 0.5f);
        }
        else
        {
            Debug.Log("END TESTS!");
            Debug.Log("Correct answewrs: " + correctAnswers);
            OnEndTest?.Invoke(correctAnswers);
            return;
        }
    }

    private TestsItem[] GetRandomTestItems(int count)
    {
        // Unused items come first in random order; with count 20 and 12 unused items, the result
        // is those 12 plus 8 randomly chosen used ones.
        var unusedItems = testsItems.Where(item => !item.IsUsed).ToList();

        if (unusedItems.Count >= count)
        {
            // Ordering by a random key shuffles the list before taking count items.
            return unusedItems.OrderBy(_ => UnityEngine.Random.value).Take(count).ToArray();
        }
        else
        {
            var finalList = unusedItems.ToList();
            var usedItems = testsItems.Where(item => item.IsUsed).OrderBy(_ => UnityEngine.Random.value).ToList();
            // If there are fewer items in total than count, the returned array is shorter than
            // count.
            finalList.AddRange(usedItems.Take(count - unusedItems.Count));
            return finalList.ToArray();
        }
    }
}
