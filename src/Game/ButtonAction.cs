/*
 * Gives UI buttons a LoadScene hook that switches to the scene with the given name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game
{
    public class ButtonAction : MonoBehaviour
    {
        public void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
        }
    }

}
