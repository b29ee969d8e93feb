/*
 * On Awake, deletes the resolution and fullscreen keys that Unity saves in PlayerPrefs, so those
 * saved window settings are cleared.
 */
using UnityEngine;

public class CameraFixed : MonoBehaviour
{
    private void Awake()
    {
        PlayerPrefs.DeleteKey("Screenmanager Resolution Height");
        PlayerPrefs.DeleteKey("Screenmanager Resolution Width");
        PlayerPrefs.DeleteKey("Screenmanager Is Fullscreen mode");
    }
}
