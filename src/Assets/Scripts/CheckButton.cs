/*
 * Scene shortcuts for the main game screen: one button opens scene 2 additively, another quits,
 * and each frame Escape and D are checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class CheckButton : MonoBehaviour
{
    //Called from check dwarves button
    public void CheckDwarves()
    {
        SceneManager.LoadScene(2, LoadSceneMode.Additive);
    }

    public void Exit()
    {
        Application.Quit();
    }

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()   //Handling our keyboard shortcuts for the main game scene
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape loads scene 6 only if it isn't already loaded.
            if (!SceneManager.GetSceneByBuildIndex(6).isLoaded)
            {
                SceneManager.LoadScene(6, LoadSceneMode.Additive);
            }
        }
        // D toggles scene 2, but not while scene 6 is open. Closing is also blocked while a battle
        // is being prepared or the user is typing.
        if (Input.GetKeyDown(KeyCode.D))
        {
            if (!SceneManager.GetSceneByBuildIndex(6).isLoaded)
            {
                if (!SceneManager.GetSceneByBuildIndex(2).isLoaded)
                {
                    SceneManager.LoadScene(2, LoadSceneMode.Additive);
                }
                else if (!MainManager.Instance.battleChosen && !MainManager.Instance.userIsTyping)
                {
                    SceneManager.UnloadSceneAsync(2);
                }
            }
        }
    }
}
