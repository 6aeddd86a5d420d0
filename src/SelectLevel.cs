/*
 * Button handlers: Press loads the Menu scene, and restartLevel reloads the active scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour
{
    public void Press()
    {
            SceneManager.LoadScene("Menu");
    }

        public void restartLevel()
    {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
