using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class ButtonsInventory : MonoBehaviour
{
    private TMP_Text _toWarText;    //Changing our text depending on if we are playing the game
    private TMP_Text _headlineText;

    private UIDwarf _selectedDwarf;
    //Close buttons just unload scene


    public void UnloadScene()
    {
        // This flag is set when the inventory was opened to prepare for battle, so closing it
        // counts as fleeing.
        if (MainManager.Instance.battleChosen)  //We are trying to move to battle
        {
            // Clear the flag before leaving so the next inventory opens with the "Back" and
            // "Inventory" labels.
            MainManager.Instance.battleChosen = false;

            SaveDataManager.Instance.DeserterCounter(1);    //Punish player for running
            SceneManager.LoadScene(1);
        }
        else //We are closing the inventory and returning to the game
        {
            
            // If scene 3 is loaded, the inventory sits on top of it additively, so only scene 2 is
            // removed. Otherwise scene 3 is loaded in single mode, which replaces the inventory.
            if(SceneManager.GetSceneByBuildIndex(3).isLoaded)
            {
                SceneManager.UnloadSceneAsync(2);
            }
            else
            {
                Debug.Log("Scene 3 was not loaded!");
                SceneManager.LoadScene(3);
            }
            
        }
    }
    void Awake()
    {
        _toWarText = GameObject.Find("ToWarText (TMP)").GetComponent<TMP_Text>();

        _headlineText = GameObject.Find("Headline (TMP)").GetComponent<TMP_Text>();

        _selectedDwarf = GameObject.Find("SelectedDwarf").GetComponentInChildren<UIDwarf>();
    }

    void Start()
    {
        // The labels are set once per load of this scene, so the flag must already be set when the
        // scene loads.
        if(MainManager.Instance.battleChosen)
        {
            _toWarText.text = "To War";
            _headlineText.text = "Prepare For Battle";
        } 
        else
        {
            _toWarText.text = "Back";
            _headlineText.text = "Inventory";
        }
    }

    void Update()
    {

    }
}
