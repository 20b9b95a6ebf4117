/*
 * Sets up the battle result screen. It picks the music from the battle outcome, reads the
 * deserted-battles count, fills in the labelled texts, and then saves progress. UpdateUI finds its
 * texts by name among the child TMP_Text components. On game over it hides the loot layout and
 * saves highscores.
 */
using UnityEngine;
using TMPro;

public class UIManager : MonoBehaviour
{
    public GameObject lootLayout;

    private int desertedBattles;

    private void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        if (MainManager.Instance.CheckBattleSuccess())
        {
            SoundManager.Instance.PlayVictoryTheme();
        }
        else
        {
            SoundManager.Instance.PlayMenuTheme();
        }

        // The value returned for argument -1 is stored so that UpdateUI can show it.
        desertedBattles = SaveDataManager.Instance.DeserterCounter(-1);
        UpdateUI();
        // Progress is saved after UpdateUI, which has already saved highscores if the game is
        // over.
        SaveDataManager.Instance.SaveProgress();
    }

    public void UpdateUI()
    {
        foreach (TMP_Text uiText in GetComponentsInChildren<TMP_Text>())
        {
            // For a Unity object, ToString returns its GameObject name followed by its type, so
            // this matches on the name of the text's GameObject.
            if (uiText.ToString().Contains("BattlesWon"))
            {
                int battlesWon = MainManager.Instance.level;
                // Here level counts the battle just fought, so it is lowered by one on a loss or
                // game over. For example, level 7 after a lost battle shows 6 battles won.
                if (MainManager.Instance.isGameOver() || !MainManager.Instance.CheckBattleSuccess())
                {
                    battlesWon--;
                }

                float fightDurationSeconds = MainManager.Instance.lastBattleTime;
                int timeInMinutes = Mathf.FloorToInt(fightDurationSeconds / 60);
                // For example, 125.7 seconds gives 2 minutes and 5 seconds, and the "00" format
                // shows it as 2:05.
                int timeInSeconds = Mathf.FloorToInt(fightDurationSeconds) % 60;


                uiText.text = $"Time: <color=green>{timeInMinutes}:{timeInSeconds:00}</color> - Battles Won:  <color=green>{battlesWon}</color>";
            }
            if (uiText.ToString().Contains("GameOver"))
            {
                if (MainManager.Instance.isGameOver())
                {
                    // On game over the loot layout is hidden and the game-over text is shown.
                    lootLayout.SetActive(false);
                    uiText.enabled = true;

                    SaveDataManager.Instance.SaveHighscores();
                }
                else
                {
                    uiText.enabled = false;
                }
            }
            if (uiText.ToString().Contains("DesertedBattles"))
            {
                // A positive count turns the whole text red, while zero keeps the default colour
                // and shows only the number in green.
                if (desertedBattles > 0)
                {
                    uiText.color = Color.red;
                    uiText.text = $"DESERTED BATTLES: {desertedBattles}";
                }
                else
                {
                    uiText.text = $"DESERTED BATTLES: <color=green>{desertedBattles}</color>";
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
