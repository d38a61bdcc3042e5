/*
 * Serializable record of one asked question, pairing a test name with a question index.
 */
using System;

namespace Scripts.Syririo.Gameplay
{
	[Serializable]
	public class AskedQuestion
	{
		public string TestName;

		public int QuestionIndex;

		public AskedQuestion(string testName, int questionIndex)
		{
			this.TestName = testName;
			this.QuestionIndex = questionIndex;
		}
	}
}
