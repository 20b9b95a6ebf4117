using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

// Keeps settings, highscores and the saved run in the PlayerPrefs.
public class SaveDataManager : MonoBehaviour
{
    public static SaveDataManager Instance;

    // What is written for a run.
    private class Progress
    {
        public int level;
        public int gold;
        public string mode;
        public List<Dwarf> playerDwarfs;
        public List<Item> playerItems;
        public List<Item> loot;
    }

    // Leaves sprites out and creates items and dwarfs uninitialized, as Unity's serializer does.
    private class ProgressContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.Ignored |= typeof(UnityEngine.Object).IsAssignableFrom(property.PropertyType);
            return property;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            JsonObjectContract contract = base.CreateObjectContract(objectType);
            contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
            return contract;
        }
    }

    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new ProgressContractResolver()
    };

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(gameObject);
    }

    // 0: no damage numbers, 1: crits only, 2: all.
    public int GetShowDmgSetting()
    {
        return PlayerPrefs.GetInt("settingShowDmg", 2);
    }

    public bool IsSettingOn(string setting)
    {
        return PlayerPrefs.GetInt(setting, 0) == 1;
    }

    public string GetModeForClan()
    {
        return PlayerPrefs.GetString("clanMode", "Glory");
    }

    public void SetModeForClan(string mode)
    {
        PlayerPrefs.SetString("clanMode", mode);
        PlayerPrefs.Save();
    }

    // Battles left by quitting stay counted until the next results.
    public int DeserterCounter(int change)
    {
        int deserted = Mathf.Max(0, PlayerPrefs.GetInt("desertedBattles", 0) + change);
        PlayerPrefs.SetInt("desertedBattles", deserted);
        PlayerPrefs.Save();
        return deserted;
    }

    // Saves the run as the results leave it; a lost run can't be continued.
    public void SaveProgress()
    {
        MainManager main = MainManager.Instance;
        if (main.isGameOver())
        {
            PlayerPrefs.DeleteKey("progress");
        }
        else
        {
            Progress progress = new Progress
            {
                level = main.level,
                gold = main.gold,
                mode = GetModeForClan(),
                playerDwarfs = main.playerDwarfs,
                playerItems = main.playerItems,
                loot = main.loot
            };
            PlayerPrefs.SetString("progress", JsonConvert.SerializeObject(progress, settings));
        }
        PlayerPrefs.Save();
    }

    // Continues the saved run as the OK of its results would; false when there is none.
    public bool LoadProgress()
    {
        if (!PlayerPrefs.HasKey("progress")) return false;

        Progress progress = JsonConvert.DeserializeObject<Progress>(PlayerPrefs.GetString("progress"), settings);
        MainManager main = MainManager.Instance;
        SetModeForClan(progress.mode);
        main.level = progress.level;
        main.gold = progress.gold;
        main.playerDwarfs = progress.playerDwarfs;
        main.playerItems = progress.playerItems.ConvertAll(item => new Item(item));
        main.loot = progress.loot.ConvertAll(item => new Item(item));
        foreach (Dwarf dwarf in main.playerDwarfs)
        {
            dwarf.ReloadItems();
        }
        main.BattleClear();
        main.AddLootToInventory();
        return true;
    }

    // Keeps the most battles won for each mode.
    public void SaveHighscores()
    {
        string key = "highscore" + GetModeForClan();
        int battlesWon = MainManager.Instance.level - 1;
        if (battlesWon > PlayerPrefs.GetInt(key, 0))
        {
            PlayerPrefs.SetInt(key, battlesWon);
            PlayerPrefs.Save();
        }
    }
}
