/*
 * Keeps the main screen's gold, inventory, dwarf and battle counters in step with MainManager. The
 * texts refresh on Start, whenever another script asks, and whenever any scene unloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class GoldCounter : MonoBehaviour
{
    public TMP_Text goldText;
    public TMP_Text inventoryText;
    public TMP_Text dwarfText;

    public TMP_Text battlesText;

    public GameObject QuitPopup;


    void Start()
    {
        // Closing an additive scene can change gold, items or dwarves, so the texts refresh then;
        // OnDestroy removes the handler again.
        SceneManager.sceneUnloaded += OnSceneUnloaded;
        UpdateGoldCount();
    }

    void OnDestroy()
    {
        SceneManager.sceneUnloaded -= OnSceneUnloaded;
    }

    void OnSceneUnloaded(Scene current)
    {
        UpdateGoldCount();
    }

    //Updating all texts
    public void UpdateGoldCount()
    {
        goldText.text = "Gold: " + MainManager.Instance.gold;

        inventoryText.text = "Inventory: " + MainManager.Instance.playerItems.Count + "/20";

        dwarfText.text = "Dwarves: " + MainManager.Instance.playerDwarfs.Count + "/10";

        // Battles won is the level minus one, clamped at zero, so level 1 shows 0 and level 4
        // shows 3.
        int battlesWon = MainManager.Instance.level - 1;
        if (battlesWon < 0)
        {
            battlesWon = 0;
        }
        battlesText.text = "Battles won: " + battlesWon;
    }

    void Update()
    {

    }
}
