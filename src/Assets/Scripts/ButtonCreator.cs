/*
 * Drives one option button on the main game screen. RollEvent randomly makes the button a battle,
 * an item purchase, a dwarf recruit or a free artifact choice, fills the matching display (enemy
 * squads, UIBuy or UIRecruit) and relabels the button. ButtonClick then carries out whatever was
 * rolled against MainManager's shared gold, items, dwarves and enemy list. The first roll happens
 * in the first Update, after Awake has cached the tooltips and the reroll button and read the
 * artifact and elite flags. A paid buy or recruit re-rolls only this button and refreshes the
 * reroll cost and the gold text, while taking an artifact has RerollButton re-roll all three
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class ButtonCreator : MonoBehaviour
{
    public GameObject characterPrefab;
    public Transform characterPanel;

    public int numberOfSlots = 6;

    /// <summary>
    /// Squad displays for the current battle roll. ButtonClick reads their dwarf and enemyAmount to
    /// build the real enemy list, and RollEvent empties this list on every roll.
    /// </summary>
    public List<UIEnemy> uIEnemys = new List<UIEnemy>();
    /// <summary>
    /// Prefab instances made for the current battle roll, kept so the next roll can destroy them.
    /// </summary>
    private  List<GameObject> enemyObjects = new List<GameObject>();

    public TMP_Text battleBountyText;

    public GoldCounter goldCounter;
    private RerollButton rerollButton;

    public UIBuy uIBuy;
    public UIRecruit uIRecruit;
    public Image buttonImage;

    /// <summary>
    /// Rolled action: 0 battle, 1 buy, 2 recruit, 3 free artifact choice.
    /// </summary>
    public int eventNumber;
    private TMP_Text buttonText;

    /// <summary>
    /// These two hold values only while a recruit or item roll is showing, because RollEvent nulls
    /// both before filling one of them.
    /// </summary>
    private Dwarf recruitDwarf;
    private Item buyItem;

    private GameObject _tooltipEnemy;
    private GameObject _tooltipDwarf;
    private GameObject _tooltipItem;

    public bool isArtifactEvent;
    public int eliteLevel;

    /// <summary>
    /// Lets Update run the first RollEvent exactly once.
    /// </summary>
    private bool firstRoll;

    void Awake()
    {
        firstRoll = true;
        // Tooltip objects are looked up here while they are still active, because GameObject.Find
        // skips inactive objects and RollEvent leaves them inactive after each roll.
        buttonText = buttonImage.GetComponentInChildren<TMP_Text>();
        rerollButton = GameObject.Find("RerollButton").GetComponent<RerollButton>();
        _tooltipItem = GameObject.Find("Tooltip");
        _tooltipDwarf = GameObject.Find("TooltipDwarf");
        _tooltipEnemy = GameObject.Find("TooltipEnemy");
        // Below level 11 these keep false and 0, so there are no artifact events and CreateOrc
        // only picks random orcs.
        if (MainManager.Instance.level > 10)
        {
            isArtifactEvent = MainManager.Instance.IsArtifactEvent();
            eliteLevel = MainManager.Instance.GetEliteLevel();
        }

    }

    void Start()
    {
    }

    public void ButtonClick()    //Here is logic for clicking on a button corresponding to each action
    {
        bool boughtItem = false;
        // Battle: each squad is expanded into enemyAmount separate orcs, each with rerolled stats
        // and a position and id that count up across all squads. For example, squads of 3 and 2
        // give ids 0 to 4.
        if (eventNumber == 0)
        {
            MainManager.Instance.enemyOrcs.Clear();
            int orcCounter = 0;
            foreach(UIEnemy uIEnemy in uIEnemys)
            {
                for (int i = 0; i < uIEnemy.enemyAmount; i += 1)
                {
                    Dwarf orc = new Dwarf(uIEnemy.dwarf);
                    // The stats dictionary is copied before RollStats changes it, so the template
                    // dwarf held by UIEnemy keeps its shown stats.
                    Dictionary<string, int> rerolledStats = new Dictionary<string, int>(orc.stats);
                    EnemyDatabase.Instance.RollStats(rerolledStats);
                    orc.stats = rerolledStats;
                    orc.position = orcCounter;
                    orc.id = orcCounter;
                    MainManager.Instance.enemyOrcs.Add(orc);
                    orcCounter += 1;
                }
            }
            // The flag is set before the scene loads. ButtonsInventory reads it in Start to show
            // "To War", and closing that scene with the flag still set counts as deserting.
            MainManager.Instance.battleChosen = true;
            SoundManager.Instance.PlaySound("drum", false);
            SceneManager.LoadScene(2, LoadSceneMode.Additive);
        }
        // ReduceGold is the last condition, so gold is taken only when the 20-item cap still has
        // room.
        if (eventNumber == 1 && MainManager.Instance.playerItems.Count < 20 && MainManager.Instance.ReduceGold(ItemDatabase.Instance.GetItemTotalCost(buyItem)))
        {
            SoundManager.Instance.PlaySound("buy", false);
            MainManager.Instance.playerItems.Add(new Item(buyItem));
            boughtItem = true;
        }
        // The cost was set by UIRecruit when it showed this dwarf, and the 10-dwarf cap is checked
        // before any gold is taken. The shown dwarf object itself is added, and the RollEvent
        // below replaces it with a new one.
        if (eventNumber == 2 && MainManager.Instance.playerDwarfs.Count < 10 && MainManager.Instance.ReduceGold(uIRecruit.recruitCost))
        {
            SoundManager.Instance.PlaySound("buy", false);
            // CreateDwarf left the id at -1; the real id is given only now, when the dwarf joins
            // the player.
            recruitDwarf.id = MainManager.Instance.GetDwarfID();
            Debug.Log("Added Dwarf with ID: " + recruitDwarf.id);
            MainManager.Instance.playerDwarfs.Add(recruitDwarf);
            boughtItem = true;
        }
        // The artifact is free and leaves boughtItem false. Instead, RerollAfterArtifactEvent
        // clears isArtifactEvent on all three buttons and rolls each one again.
        if (eventNumber == 3 && MainManager.Instance.playerItems.Count < 20)
        {
            SoundManager.Instance.PlaySound("buy", false);
            MainManager.Instance.playerItems.Add(new Item(buyItem));
            rerollButton.RerollAfterArtifactEvent();
        }

        // Only a paid buy or recruit re-rolls this single button.
        if (boughtItem)
        {
            RollEvent();
            rerollButton.UpdateRerollCosts();
            goldCounter.UpdateGoldCount();
        }
    }

    public void RollEvent()     //Here is the logic for deciding what action the button has (Fairly simple)
    {
        float rollNumber = Random.Range(0f, 1f);

        eventNumber = 1; //Buy is default eventnumber (shouldn't ever be missing though, if it is, buy seems a fair default)

        // The recruit chance splits the range. With a chance of 0.2, buy ends at 0.8 and battle at
        // 0.48, so a roll below 0.48 is a battle (48%), one below 0.8 is a buy (32%) and anything
        // else is a recruit (20%).
        float rollRecruit = MainManager.Instance.GetRecruitChance();
        float rollBuy = 1 - rollRecruit;
        float rollBattle = rollBuy * 0.6f;

        if (rollNumber < rollBattle)
        {
            eventNumber = 0;
        }
        else if (rollNumber < rollBuy)
        {
            eventNumber = 1;
        }
        else
        {
            eventNumber = 2;
        }

        // An artifact event overrides whatever was rolled.
        if (isArtifactEvent)
        {
            eventNumber = 3;
        }



        // Destroy any previously remaining enemy images
        foreach (GameObject enemyObject in enemyObjects)
        {
            Destroy(enemyObject);
        }
        // Everything from the previous roll is reset first, so no old enemy, dwarf or item carries
        // over into a different event type.
        enemyObjects.Clear();
        uIEnemys.Clear();
        recruitDwarf = null;
        buyItem = null;
        battleBountyText.enabled = false;

        //Activate all tooltips here to ensure proper awake calls
        _tooltipDwarf.SetActive(true);
        _tooltipEnemy.SetActive(true);
        _tooltipItem.SetActive(true);

        if (eventNumber == 0)
        {
            buttonText.text = "Battle";
            uIBuy.gameObject.SetActive(false);
            uIRecruit.gameObject.SetActive(false);
            int level = MainManager.Instance.level;
            int numEnemies = EnemyDatabase.Instance.GetNumUniqueEnemies(level, eliteLevel);
            int bounty = 0;
            int numOrcs = 0;
            for (int i = 0; i < numEnemies; i++)
            {
                GameObject newObject = Instantiate(characterPrefab);
                newObject.transform.SetParent(characterPanel);
                // SetParent keeps the world scale by default, so the local scale is set back to 1
                // under the panel.
                newObject.transform.localScale = new Vector3(1, 1, 1); // reset scale
                enemyObjects.Add(newObject);
                UIEnemy uIEnemy = newObject.GetComponentInChildren<UIEnemy>();

                //add this new enemy to the uIEnemys List
                uIEnemy.renderColor = Color.black;
                // CreateOrc gets the slot index, so with an elite level the first two slots become
                // the elite orc and the shaman orc.
                Dwarf orc = CreateOrc(i);
                // enemyAmount must be set before UpdateDwarf, which writes it into the counter
                // text.
                uIEnemy.enemyAmount = EnemyDatabase.Instance.GetMaxSquadNum(level, eliteLevel, orc.id);
                uIEnemys.Add(uIEnemy);
                uIEnemy.UpdateDwarf(orc);
                // Bounty and EXP are summed over all squads. For example, a squad of 3 with bounty
                // 5 plus a squad of 2 with bounty 8 gives Bounty 31 and EXP 5.
                bounty += uIEnemy.dwarf.bounty * uIEnemy.enemyAmount;
                numOrcs += uIEnemy.enemyAmount;

            } 
            battleBountyText.text = "Bounty: " + bounty + " - EXP: " + numOrcs;
            battleBountyText.enabled = true;
        }
        if (eventNumber == 1)
        {
            buttonText.text = "Buy";
            uIBuy.gameObject.SetActive(true);

            // This is the artifact chance for the level: a roll below it offers an artifact, and
            // any other roll offers a regular item.
            float rollRarity = ArtifactDatabase.Instance.GetChanceForLevel(MainManager.Instance.level);

            if (Random.Range(0f, 1f) < rollRarity)
            {
                buyItem = ArtifactDatabase.Instance.GetRandomArtifactForLevel(MainManager.Instance.level);
            }
            else
            {
                buyItem = ItemDatabase.Instance.GetRandomItemForLevel(MainManager.Instance.level);
            }
            uIBuy.UpdateItem(buyItem);
            uIRecruit.gameObject.SetActive(false);
        }
        if (eventNumber == 2)
        {
            buttonText.text = "Recruit";
            uIRecruit.gameObject.SetActive(true);

            recruitDwarf = CreateDwarf();
            uIRecruit.UpdateDwarf(recruitDwarf);
            uIBuy.gameObject.SetActive(false);
        }
        if (eventNumber == 3)
        {
            buttonText.text = "Choose";
            uIBuy.gameObject.SetActive(true);

            buyItem = ArtifactDatabase.Instance.GetRandomArtifactForLevel(MainManager.Instance.level);

            uIBuy.UpdateItem(buyItem);
            // Written after UpdateItem, which would otherwise leave the artifact's price in the
            // cost text.
            uIBuy.ChangeItemCostText("FREE");
            uIRecruit.gameObject.SetActive(false);
        }

        //Disable all tooltips after the instantiating is done (since we might instantiate in the middle of mouse hover)
        _tooltipDwarf.SetActive(false);
        _tooltipEnemy.SetActive(false);
        _tooltipItem.SetActive(false);
    }

    public void CheckHover()
    {
        // UIBuy and UIRecruit return early when inactive, so only the one on display refreshes its
        // tooltip.
        uIRecruit.CheckHover();
        uIBuy.CheckHover();
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, which gives these ranges: Stamina 15–23,
    /// Wisdom, Intelligence, Strength and Dexterity 1–9, Speed 5–14, Weight 80–149 and sprite 1–25.
    /// The id stays -1 until ButtonClick recruits the dwarf, and every recruit starts with the
    /// helmet and spear.
    /// </summary>
    public static Dwarf CreateDwarf()
    {
        Dictionary<string, int> createStats = new Dictionary<string, int>
        {
            { "Stamina", Random.Range(15, 24) },
            { "Wisdom", Random.Range(1, 10) },
            { "Intelligence", Random.Range(1, 10) },
            { "Strength", Random.Range(1, 10) },
            { "Dexterity", Random.Range(1, 10) },
            { "Speed", Random.Range(5, 15) },
            { "Weight", Random.Range(80, 150) }
        };

        int newDwarfSprite = Random.Range(1, 26);  //26 is max for the body/face combos

        Dwarf newDwarf = new Dwarf(-1, newDwarfSprite, MainManager.Instance.GetDwarfName(), createStats);

        newDwarf.GiveItem(ItemDatabase.Instance.GetItem("Recruit Helmet"));
        newDwarf.GiveItem(ItemDatabase.Instance.GetItem("Recruit Spear"));

        return newDwarf;
    }


    /// <summary>
    /// A random orc for the level is picked first. With an elite level above 0, slot 0 becomes the
    /// elite orc and slot 1 the shaman orc, while later slots keep the random pick.
    /// </summary>
    private Dwarf CreateOrc(int orcCounter)
    {
        int level = MainManager.Instance.level;
        Dwarf orc = new Dwarf(EnemyDatabase.Instance.GetRandomOrcForLevel(level));
        if(eliteLevel > 0 && orcCounter == 0)
        {
            orc = new Dwarf(EnemyDatabase.Instance.GetEliteOrcForLevel(level));
        }
        if(eliteLevel > 0 && orcCounter == 1)
        {
            orc = new Dwarf(EnemyDatabase.Instance.GetShamanOrcForLevel(level));
        }
        return orc;
    }

    /// <summary>
    /// RerollButton's Update skips its first frame before its first cost calculation, so it can
    /// read the eventNumber rolled here.
    /// </summary>
    void Update()
    {
        if (firstRoll)
        {
            RollEvent();
            firstRoll = false;
        }
    }
}
