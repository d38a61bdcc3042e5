using UnityEngine;
using UnityEngine.SceneManagement;

namespace SelbeRio.Interface.Navigation
{
    /// <summary>
    /// One object kept across scenes. isLoading is true from LoadLevel until the scene has loaded.
    /// </summary>
    public class Navigator : MonoBehaviour
    {
        private static Navigator _instance;

        public bool isLoading;

        public static Navigator getInstance()
        {
            if (_instance == null)
            {
                _instance = new GameObject("Navigator").AddComponent<Navigator>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }

        private void Awake()
        {
            SceneManager.sceneLoaded += this.OnSceneLoaded;
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= this.OnSceneLoaded;
        }

        public void LoadLevel(string levelName)
        {
            this.isLoading = true;
            SceneManager.LoadScene(levelName);
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            this.isLoading = false;
        }
    }
}
