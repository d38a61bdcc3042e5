/*
 * Lazily created singleton that holds a score and a flag. Instance builds a new GameObject with a
 * ScoreKeeper when none is set, and every Awake assigns _instance, so the ScoreKeeper awakened
 * most recently is the one Instance returns.
 */
using UnityEngine;

namespace Scripts.Syririo.Utils
{
    public class ScoreKeeper : MonoBehaviour
    {
        private static ScoreKeeper _instance;

        public static ScoreKeeper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("Score Keeper").AddComponent<ScoreKeeper>();
                }

                return _instance;
            }
        }

        public int Score { get; set; }

        public bool IsCorrect { get; set; }

        private void Awake()
        {
            _instance = this;
        }

        public void ResetScore()
        {
            this.Score = 0;
        }
    }
}
