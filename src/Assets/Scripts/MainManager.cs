/*
 * Holds one run's state (level, gold, the clan's dwarves, items, loot and battle statistics) in a
 * single instance that survives scene loads. Reset starts a run. Battle results come in through
 * SetPlayerDwarfHasFallen, SetBattleStats, SetLastBattleExp and SetLoot. BattleClear then decides
 * whether the run goes on and clears the per-battle flags. The clan mode read from SaveDataManager
 * ("Death") changes both when the run ends and whether fallen dwarves are kept.
 */
using System.Collections.Generic;
using UnityEngine;

// Keeps the state of the current run across all scenes.
public class MainManager : MonoBehaviour
{
    public static MainManager Instance;

    public int level;
    public int gold;
    public float lastBattleTime;
    public bool battleChosen;
    public bool userIsTyping;

    public List<Dwarf> playerDwarfs = new List<Dwarf>();
    public List<Dwarf> enemyOrcs = new List<Dwarf>();
    public List<Item> playerItems = new List<Item>();
    public List<Item> loot = new List<Item>();

    public Dictionary<int, Dictionary<string, int>> battleStats = new Dictionary<int, Dictionary<string, int>>();
    public Dictionary<string, int> totalBattleStats = new Dictionary<string, int>();

    void Awake()
    {
        // A second MainManager destroys its own object and skips Reset, so Instance and the
        // running state stay those of the first.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);

        Reset();
    }

    // Starts a new run with three recruits.
    public void Reset()
    {
        level = 1;
        gold = 150;
        lastBattleTime = 0;
        battleChosen = false;
        userIsTyping = false;
        playerDwarfs.Clear();
        enemyOrcs.Clear();
        playerItems.Clear();
        loot.Clear();
        battleStats.Clear();
        totalBattleStats = new Dictionary<string, int>
        {
            { "exp", 0 }, { "kills", 0 }, { "damageDealt", 0 }, { "damageReceived", 0 }, { "healDone", 0 }
        };

        for (int i = 0; i < 3; i++)
        {
            Dwarf dwarf = ButtonCreator.CreateDwarf();
            // The id is taken before the dwarf is added, and the list was just cleared, so the
            // recruits get ids 0, 1 and 2.
            dwarf.id = GetDwarfID();
            dwarf.position = i;
            playerDwarfs.Add(dwarf);
        }
    }

    public int GetDwarfID()
    {
        // One above the highest id: with ids 0, 4 and 2 it returns 5, and an empty clan gives 0.
        int id = 0;
        foreach (Dwarf dwarf in playerDwarfs)
        {
            id = Mathf.Max(id, dwarf.id + 1);
        }
        return id;
    }

    // A random name that no dwarf of the clan has yet.
    public string GetDwarfName()
    {
        List<string> names = new List<string>(DwarfDatabase.DwarfNames);
        names.RemoveAll(name => playerDwarfs.Exists(dwarf => dwarf.name == name));
        // Once every name is taken, the full list is used again, so names can then repeat.
        if (names.Count == 0)
        {
            names = DwarfDatabase.DwarfNames;
        }
        return names[Random.Range(0, names.Count)];
    }

    public int GetNewDwarfCost()
    {
        // With 3 dwarves a recruit costs 50 + 75 = 125 gold.
        return 50 + 25 * playerDwarfs.Count;
    }

    // A small chance even at 10/10, more after 5/10.
    public float GetRecruitChance()
    {
        if (playerDwarfs.Count >= 10) return 0.05f;
        if (playerDwarfs.Count >= 5) return 0.25f;
        return 0.15f;
    }

    public bool ReduceGold(int cost)
    {
        if (gold < cost) return false;
        gold -= cost;
        return true;
    }

    // Elite battles every 10th level, every 5th from level 80.
    public int GetEliteLevel()
    {
        // Integer division gives the elite tier: level 20 gives 2, and levels 80 and 85 both give
        // 8.
        if (level % 10 == 0 || (level >= 80 && level % 5 == 0))
        {
            return level / 10;
        }
        return 0;
    }

    // Artifacts are offered on the level after an elite battle.
    public bool IsArtifactEvent()
    {
        // True on levels 21, 31 and so on, and from 81 on every fifth level (81, 86, …); level 1
        // is excluded by level > 10.
        return level > 10 && (level % 10 == 1 || (level >= 80 && level % 5 == 1));
    }

    public int CountThieves()
    {
        return playerDwarfs.FindAll(dwarf => dwarf.GetProfession() == "Thief").Count;
    }

    public void SetPlayerDwarfHasFallen(int id)
    {
        playerDwarfs.Find(dwarf => dwarf.id == id).hasFallen = true;
    }

    public void SetLastBattleExp(int exp)
    {
        totalBattleStats["exp"] = exp;
    }

    public void SetBattleStats(Dictionary<int, Dictionary<string, int>> stats)
    {
        battleStats = stats;
        // The four totals are rebuilt from every dwarf's statistics on each call, so each inner
        // dictionary must hold all four keys; "exp" is left to SetLastBattleExp.
        foreach (string key in new[] { "kills", "damageDealt", "damageReceived", "healDone" })
        {
            totalBattleStats[key] = 0;
            foreach (Dictionary<string, int> dwarfStats in stats.Values)
            {
                totalBattleStats[key] += dwarfStats[key];
            }
        }
    }

    public void SetLoot(List<Item> items)
    {
        loot = new List<Item>(items);
    }

    // The loot sells for a third of its cost, as in the sell area.
    public int GetLootValue()
    {
        int value = 0;
        foreach (Item item in loot)
        {
            // Integer division per item: an item costing 10 adds 3.
            value += ItemDatabase.Instance.GetItemTotalCost(item) / 3;
        }
        return value;
    }

    public bool CheckBattleSuccess()
    {
        // Revived dwarves do not count as standing.
        return playerDwarfs.Exists(dwarf => !dwarf.hasFallen && !dwarf.wasRevived);
    }

    public bool isGameOver()
    {
        if (SaveDataManager.Instance.GetModeForClan() == "Death")
        {
            return playerDwarfs.TrueForAll(dwarf => dwarf.hasFallen);
        }
        return !CheckBattleSuccess();
    }

    // Prepares the run for the next camp; false when the run is over.
    public bool BattleClear()
    {
        if (isGameOver()) return false;

        // The level rises only on a success; a Death-mode clan whose survivors were all revived
        // keeps its level.
        if (CheckBattleSuccess()) level++;
        if (SaveDataManager.Instance.GetModeForClan() == "Death")
        {
            // In Death mode, fallen dwarves leave the clan before the flags are reset.
            playerDwarfs.RemoveAll(dwarf => dwarf.hasFallen);
        }
        foreach (Dwarf dwarf in playerDwarfs)
        {
            dwarf.hasFallen = false;
            dwarf.wasRevived = false;
        }
        enemyOrcs.Clear();
        battleChosen = false;
        return true;
    }

    public void AddLootToInventory()
    {
        foreach (Item item in loot)
        {
            // The inventory holds at most 20 items; any loot beyond that is lost when loot is
            // cleared.
            if (playerItems.Count >= 20) break;
            playerItems.Add(item);
        }
        loot.Clear();
    }
}
