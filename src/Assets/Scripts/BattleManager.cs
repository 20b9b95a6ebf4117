/*
 * Runs one battle as a singleton: TeamManagers register per side through SetManager, and after
 * that the manager pushes overlapping frontlines apart every frame, rolls item drops for enemies,
 * and shows announcements. BattleOver and Victory read both registered teams, so both must be set
 * before either is called. BattleOver copies gold, experience, duration, stats and the collected
 * loot into MainManager and loads scene 4.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances destroy themselves in Awake.
    /// </summary>
    public static BattleManager Instance;
    public GameObject victoryEffect;

    [SerializeField] private Transform battleAnnouncement;
    private TeamManager managerPlayer;

    private TeamManager managerEnemy;
    private readonly List<Item> _loot = new List<Item>();
    /// <summary>
    /// Set in Start to 180 seconds after the battle begins; Update compares the clock against it.
    /// </summary>
    private float _suddenDeathTime;
    private float _battleTime;
    /// <summary>
    /// Time the last announcement was shown, which opens a 0.5 second window where priorities are
    /// compared.
    /// </summary>
    private float _announcementTime;
    private BattleAnnouncement _lastAnnouncement;
    private bool _suddenDeath;
    private int _itemCounter;
    private bool _displayAnnouncement;
    private bool _battleOver;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        _itemCounter = 0;
        _announcementTime = 0;
        _displayAnnouncement = true;
    }

    public void SetManager(TeamManager manager, bool isPlayer)
    {
        if (isPlayer) managerPlayer = manager;
        else managerEnemy = manager;
    }

    public TeamManager GetTeamManagerOpponent(bool isPlayer)
    {
        if (isPlayer) return managerEnemy;
        return managerPlayer;
    }

    public void BattleOver(bool isPlayer)
    {
        // both teams can fall in the same frame, but the battle ends once
        if (_battleOver) return;
        _battleOver = true;
        // Measured from _battleTime, which Start sets.
        var battleDuration = Time.time - _battleTime;
        Debug.Log("Battle duration: " + battleDuration);
        // Experience is the enemy team's combat member count at this moment, so three remaining
        // enemies give 3.
        MainManager.Instance.gold += managerEnemy.totalBounty;
        var expGain = managerEnemy.teamMembersCombat.Count;
        MainManager.Instance.lastBattleTime = battleDuration;
        MainManager.Instance.SetLastBattleExp(expGain);
        MainManager.Instance.SetBattleStats(managerPlayer.GetBattleStats());
        MainManager.Instance.SetLoot(_loot);

        SceneManager.LoadScene(4);
    }

    public void Victory()
    {
        // disable all lingering debuffs 
        foreach (var dwarf in managerPlayer.teamMembersCombat)
            dwarf.statusHandler.RemoveAllDebuffs();
        
        victoryEffect.SetActive(true);
    }

    public void DisplayAnnouncement(string displayText, Color textColor, int priority = 0)
    {
        // new announcements do not have to be displayed when battle is over
        if (!_displayAnnouncement) return;
        
        // new announcements can be suppressed if another announcement is displayed with a higher priority
        if (Time.time < _announcementTime + 0.5f)
        {
            // Inside the window, an equal or higher priority replaces the shown one; lower is
            // dropped. For example, with 2 on screen, a new 2 replaces it and a new 1 is ignored.
            // If the earlier announcement object is already gone, the new one is dropped as well.
            if (_lastAnnouncement != null && _lastAnnouncement.priority <= priority)
                Destroy(_lastAnnouncement.gameObject);
            else
            {
                Debug.Log("Another announcement has a higher priority!");
                return;
            }
        }

        var bAnnouncement = Instantiate(battleAnnouncement, Vector3.zero, Quaternion.identity)
            .GetComponent<BattleAnnouncement>();
        // Priority 123 alone gets the 200% size prefix.
        if (priority == 123)
            bAnnouncement.SetupAnnouncement(displayText, textColor, "<size=200%>");
        else
            bAnnouncement.SetupAnnouncement(displayText, textColor);
        
        bAnnouncement.priority = priority;
        _lastAnnouncement = bAnnouncement;
        _announcementTime = Time.time;
    }

    private void Start()
    {
        _suddenDeath = false;
        _suddenDeathTime = Time.time + 180;
        _battleTime = Time.time;
        
        SoundManager.Instance.PlayBattleTheme();
        int announcementIndex = UnityEngine.Random.Range(0, DwarfDatabase.BattleStartMessages.Count);
        DisplayAnnouncement(DwarfDatabase.BattleStartMessages[announcementIndex], Color.yellow);
    }

    private void Update()
    {
        // The flag only goes from false to true and is read through isSuddenDeath.
        if (!_suddenDeath && Time.time > _suddenDeathTime)
        {
            _suddenDeath = true;
        }

        CheckFrontlines();
    }

    private void CheckFrontlines()
    {
        if (managerPlayer != null && managerEnemy != null)
        {
            var playerFrontline = managerPlayer.FindFrontline(false);
            var enemyFrontline = managerEnemy.FindFrontline(false);

            // While either side has no frontline, no one is pushed.
            if (playerFrontline == null || enemyFrontline == null) return;

            var pos1 = playerFrontline.transform.position.x;
            var pos2 = enemyFrontline.transform.position.x;

            // Example: player front at 5.0 and enemy front at 4.8 gives 5.0 > 4.9, so players
            // right of 4.8 get an impulse up and left, and enemies left of 5.0 get one up and
            // right. This repeats every frame while the overlap lasts.
            if (pos1 > pos2 + 0.1f)
            {
                foreach (var dwarf1 in managerPlayer.teamMembersCombat)
                    if (dwarf1.transform.position.x > pos2)
                        dwarf1.ApplyImpact(new Vector2(-10, 10));

                foreach (var dwarf2 in managerEnemy.teamMembersCombat)
                    if (dwarf2.transform.position.x < pos1)
                        dwarf2.ApplyImpact(new Vector2(10, 10));
            }
        }
    }

    public bool isSuddenDeath()
    {
        return _suddenDeath;
    }

    public Item CheckEnemyForItem(DwarfStats dwarfStats)
    {
        Item toDrop = null;
        // The per-battle cap comes from the level; once reached, nothing more drops.
        if (_itemCounter >= ItemDatabase.Instance.GetMaxNumberItems(MainManager.Instance.level)) return null;
        var dropChance = ItemDatabase.Instance.GetDropChance(MainManager.Instance.level);
        // Level 10 gives floor(10 × 1.3 + 10) = 23.
        int itemLevel = Mathf.FloorToInt(MainManager.Instance.level * 1.3f + 10);
        
        
        // A failed roll returns null without counting toward the cap.
        if (Random.Range(0f, 1f) > dropChance) return null;
        // Enemies whose ultimate is Thunderstorm or Phoenix drop a fixed staff; all others drop a
        // random item.
        if (dwarfStats.ultimate == "Thunderstorm")
            toDrop = ItemDatabase.Instance.GetItemScaled("Staff of Thunder", itemLevel);
        else if (dwarfStats.ultimate == "Phoenix")
            toDrop = ItemDatabase.Instance.GetItemScaled("Staff of Fire", itemLevel);
        else toDrop = ItemDatabase.Instance.GetRandomItemForLevel(itemLevel);

        // Collected here and handed over to MainManager in BattleOver.
        _loot.Add(toDrop);
        _itemCounter++;
        return toDrop;
    }
}
