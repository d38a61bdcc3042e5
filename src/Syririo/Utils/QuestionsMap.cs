/*
 * Editor-creatable asset that holds the test questions under root. Each TestsItem carries question
 * text, answers, a template and an ID. IsUsed only checks whether PlayerPrefs has a key made by
 * encrypting the question followed by the ID, so "Q" with ID 3 is encrypted as "Q3".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace Syririo.Utils
{
    [CreateAssetMenu(fileName = "Questions", menuName = "ScriptableObjects/FetchQuestions", order = 1)]
    public class QuestionsMap : ScriptableObject
    {
        [FormerlySerializedAs("testsItems")] public TestRoot root;
    }

    [Serializable]
    public class TestRoot
    {
        public List<TestsItem> testsItems;
    }

    [Serializable]
    public class TestsItem
    {
        public string question;
        public List<string> answers;
        public string template;
        public int ID;
        public bool IsUsed => PlayerPrefs.HasKey(new SelbeRio.Data.Crypto().Encrypt(question + ID.ToString()));
    }

}
