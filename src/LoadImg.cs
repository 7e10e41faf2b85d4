using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: once shown it loads the round, after the interstitial.
/// </summary>
public class LoadImg : MonoBehaviour
{
    void Start()
    {
        AppManager.LoadGame(delegate ()
        {
            SceneManager.LoadScene("Game");
        });
    }
}
