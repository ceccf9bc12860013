using UnityEngine.SceneManagement;

namespace RALNEDEX
{
    /// <summary>
    /// Loads scenes by build index; the project has no loading screen, so showLoadingScreen changes
    /// nothing.
    /// </summary>
    public static class SceneLoader
    {
        public static void LoadScene(int index, bool showLoadingScreen, bool async, LoadSceneMode mode)
        {
            if (async)
                SceneManager.LoadSceneAsync(index, mode);
            else
                SceneManager.LoadScene(index, mode);
        }
    }
}
