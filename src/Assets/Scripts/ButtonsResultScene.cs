/*
 * Handles the result screen: OK either adds the battle loot to the inventory and loads scene 3, or
 * resets the run and loads scene 0, and Escape loads scene 6 on top.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonsResultScene : MonoBehaviour
{
    public void OkButton()
    {
        SoundManager.Instance.PlayMenuTheme();

        if (MainManager.Instance.BattleClear())
        {
            MainManager.Instance.AddLootToInventory();
            SceneManager.LoadScene(3);
        }

        else
        {
            MainManager.Instance.Reset();
            SceneManager.LoadScene(0);
        }

    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Without the isLoaded check, each further Escape press would stack another copy of
            // scene 6.
            if (!SceneManager.GetSceneByBuildIndex(6).isLoaded)
            {
                SceneManager.LoadScene(6, LoadSceneMode.Additive);
            }
        }
    }
}
