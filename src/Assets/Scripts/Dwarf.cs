/*
 * Models one party member: identity, race, stats, equipment, level and experience, and battle
 * counters, plus a static pool of names and message templates. Equipment lives in a string-keyed
 * dictionary whose seven slot keys are pre-filled with null. Most methods read the main-hand,
 * shield and off-hand slots in that order of priority to derive profession, ultimate, max mana and
 * the attribute raised on level-up. Sprite getters build a race-prefixed name and load it from
 * Resources under "Sprites/". Experience flows from GainExpBattle into GainExp, which loops
 * through level-ups and applies artifact bonuses, some of which add gold to MainManager.Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Dwarf
{
    public enum Race
    {
        Dwarf,
        Orc
    }
    /// <summary>
    /// Picks the "dwarf_" or "orc_" prefix used by every sprite name; the stats constructor always
    /// sets Dwarf.
    /// </summary>
    public Race race;

    public int id;
    public int faceId;
    public string name;
    public int bounty;
    /// <summary>
    /// Starts at -1 for dwarves built from stats; the copy constructor carries over the source's
    /// value.
    /// </summary>
    public int position = -1;

    /// <summary>
    /// A fallen dwarf gains no experience, and either flag counts the battle as a death in
    /// UpdateBattleStats.
    /// </summary>
    public bool hasFallen = false;
    public bool wasRevived = false;

    /// <summary>
    /// Records only the increments added on top of the starting stats; every bonus written to stats
    /// is mirrored here.
    /// </summary>
    public Dictionary<string, int> statsGrowth;
    /// <summary>
    /// Level-up and artifact code index this by attribute name, so those keys must exist or a
    /// KeyNotFoundException is thrown.
    /// </summary>
    public Dictionary<string, int> stats = new Dictionary<string, int>();
    public Dictionary<string, int> statsBattle;
    public int level;
    public int exp;
    /// <summary>
    /// GiveItem uses an item's type as the key for unrecognised types, so such a type must match an
    /// existing slot key.
    /// </summary>
    public Dictionary<string, Item> items = new Dictionary<string, Item>();

    /// <summary>
    /// The stats dictionary is stored by reference, so later changes here also show in the caller's
    /// dictionary.
    /// </summary>
    public Dwarf(int id, int faceId, string name, Dictionary<string, int> stats)
    {
        this.id = id;
        this.faceId = faceId;
        this.name = name;
        this.stats = stats;
        level = 1;
        exp = 0;
        race = Race.Dwarf;
        // All lookups use the indexer, so every slot key must be present before any getter runs.
        items.Add("WeaponMainhand", null);
        items.Add("WeaponOffhand", null);
        items.Add("Helmet", null);
        items.Add("Shoulders", null);
        items.Add("Shield", null);
        items.Add("Artifact1", null);
        items.Add("Artifact2", null);
        statsGrowth = new Dictionary<string, int>()
        {
            {"Stamina", 0}, {"Wisdom", 0}, {"Intelligence", 0}, {"Strength", 0}, {"Dexterity", 0}, {"Speed", 0}, {"Weight", 0}
        };

        statsBattle = new Dictionary<string, int>()
        {
            {"Battles", 0}, {"Kills", 0}, {"Deaths", 0}
        };
    }
    /// <summary>
    /// Builds new dictionaries instead of sharing the source's, so changing the copy's stats or
    /// slots leaves the source unchanged.
    /// </summary>
    public Dwarf(Dwarf dwarf)
    {
        id = dwarf.id;
        faceId = dwarf.faceId;
        name = dwarf.name;
        position = dwarf.position;
        bounty = dwarf.bounty;
        level = dwarf.level;
        exp = dwarf.exp;
        race = dwarf.race;
        if (dwarf.stats != null)
        {
            stats = new Dictionary<string, int>(dwarf.stats);
        }
        if (dwarf.statsGrowth != null)
        {
            statsGrowth = new Dictionary<string, int>(dwarf.statsGrowth);
        }

        if (dwarf.statsBattle != null)
        {
            statsBattle = new Dictionary<string, int>(dwarf.statsBattle);
        }

        // Slots are reset to null first so only occupied source slots need copying; a source key
        // outside these seven is added by the indexer assignment.
        items.Add("WeaponMainhand", null);
        items.Add("WeaponOffhand", null);
        items.Add("Helmet", null);
        items.Add("Shoulders", null);
        items.Add("Shield", null);
        items.Add("Artifact1", null);
        items.Add("Artifact2", null);
        if (dwarf.items != null)
        {
            foreach (KeyValuePair<string, Item> kvp in dwarf.items)
            {
                if (kvp.Value != null)
                {
                    // Each equipped item is rebuilt through the Item copy constructor rather than
                    // shared with the source.
                    items[kvp.Key] = new Item(kvp.Value);
                }
            }
        }
    }

    public Sprite GetOffhandSprite()
    {
        return Resources.Load<Sprite>("Sprites/" + GetOffhandName());
    }

    /// <summary>
    /// Only a main hand whose type is exactly "Bow (2H)" gives an off-hand sprite; otherwise the
    /// name is "none", which the loader turns into "Sprites/none".
    /// </summary>
    public string GetOffhandName()
    {
        string name = "dwarf_";
        if (race == Race.Orc) name = "orc_";

        if (items["WeaponMainhand"] != null && items["WeaponMainhand"].type == "Bow (2H)")
        {
            return name + "offhand_straight";
        }

        return "none";
    }

    public Sprite GetMainhandSprite()
    {
        return Resources.Load<Sprite>("Sprites/" + GetMainhandName());
    }

    /// <summary>
    /// A main-hand type containing "Sword" or "Dagger" lowers the hand, any other main-hand weapon
    /// flexes it, a lone shield flexes it, and empty hands stay down; an orc holding a dagger gets
    /// "orc_hand_down".
    /// </summary>
    public string GetMainhandName()
    {
        string name = "dwarf_";
        if (race == Race.Orc) name = "orc_";

        if (items["WeaponMainhand"] != null)
        {
            if (items["WeaponMainhand"].type.Contains("Sword") || items["WeaponMainhand"].type.Contains("Dagger"))
                return name + "hand_down";
            else
                return name + "hand_flexed";
        }
        else if (items["Shield"] != null)
        {
            return name + "hand_flexed";
        }
        else
        {
            return name + "hand_down";
        }
    }

    public Sprite GetFaceSprite()
    {
        return Resources.Load<Sprite>("Sprites/" + GetFaceName());
    }

    public string GetFaceName()
    {
        // For example, faceId 3 yields "dwarf_face_3", or "orc_face_3" for an orc.
        string name = "dwarf_face_" + faceId.ToString();
        if (race == Race.Orc) name = "orc_face_" + faceId.ToString();
        return name;
    }

    public Sprite GetBodySprite()
    {
        return Resources.Load<Sprite>("Sprites/" + GetBodyName());
    }

    public string GetBodyName()
    {
        string name = "dwarf_body";
        if (race == Race.Orc) name = "orc_body";
        return name;
    }

    /// <summary>
    /// The four body-part names map to generated sprites; any other name is treated as a slot key
    /// and returns that item's icon, or null when the slot is unknown or empty.
    /// </summary>
    public Sprite GetSpriteFromName(string name)
    {
        switch (name)
        {
            case "Offhand":
                return GetOffhandSprite();
            case "Mainhand":
                return GetMainhandSprite();
            case "Face":
                return GetFaceSprite();
            case "Body":
                return GetBodySprite();
            default:
                if (items.ContainsKey(name) && items[name] != null)
                    return items[name].icon;
                break;
        }
        return null;
    }

    /// <summary>
    /// Chooses the slot by substring checks in order: "(2H)" or "(main-hand)", then "(1H)" or
    /// "(off-hand)", then "Shield", else the type itself. It returns every item taken off, starting
    /// with the one displaced from the target slot.
    /// </summary>
    public List<Item> GiveItem(Item item)
    {
        List<Item> unequippedItems = new List<Item>();
        string profession = "None";
        if (item.type.Contains("(2H)") || item.type.Contains("(main-hand)"))
        {
            if (items["WeaponMainhand"] != null) unequippedItems.Add(items["WeaponMainhand"]);
            items["WeaponMainhand"] = item;
            profession = item.profession;
        }
        else if (item.type.Contains("(1H)") || item.type.Contains("(off-hand)"))
        {
            if (items["WeaponOffhand"] != null) unequippedItems.Add(items["WeaponOffhand"]);
            items["WeaponOffhand"] = item;
            profession = item.profession;
        }
        else if (item.type.Contains("Shield"))
        {
            if (items["Shield"] != null) unequippedItems.Add(items["Shield"]);
            items["Shield"] = item;
            profession = item.profession;
        }
        else
        {
            if (items[item.type] != null) unequippedItems.Add(items[item.type]);
            items[item.type] = item;
        }

        // A new weapon or shield strips every item whose profession is neither "All" nor its own;
        // equipping a "Mage" weapon while wearing a "Knight" shield returns the shield as well.
        if (profession != "None")
        {
            // Loops over a snapshot of the keys because assigning into the dictionary while
            // enumerating it would invalidate the enumerator.
            foreach (String type in new List<string>(items.Keys))
            {
                if (items[type] != null)
                {
                    if (items[type].profession != "All" && items[type].profession != profession)
                    {
                        unequippedItems.Add(items[type]);
                        items[type] = null;
                    }
                }
            }
        }
        return unequippedItems;
    }

    /// <summary>
    /// Reads the main hand first, then the shield; the off-hand is never consulted, and with
    /// neither slot filled the result is "None".
    /// </summary>
    public string getUltimate()
    {
        string res = "None";
        if (items["WeaponMainhand"] != null)
        {
            res = items["WeaponMainhand"].ultimate;
        }
        else if (items["Shield"] != null)
        {
            res = items["Shield"].ultimate;
        }
        return res;
    }

    /// <summary>
    /// Priority is main hand, then shield, then off-hand, so a shield's profession is ignored while
    /// a main-hand weapon is equipped.
    /// </summary>
    public string GetProfession()
    {
        string profession = "None";

        if (items["WeaponMainhand"] != null)
        {
            profession = items["WeaponMainhand"].profession;
        }
        else if (items["Shield"] != null)
        {
            profession = items["Shield"].profession;
        }
        else if (items["WeaponOffhand"] != null)
        {
            profession = items["WeaponOffhand"].profession;
        }

        return profession;
    }

    /// <summary>
    /// Uses the same slot priority, reading the item's "AttackMana" stat; 100 applies only when all
    /// three slots are empty.
    /// </summary>
    public int getMaxMana()
    {
        int manaMax = 100;
        if (items["WeaponMainhand"] != null)
        {
            manaMax = items["WeaponMainhand"].stats["AttackMana"];
        }
        else if (items["Shield"] != null)
        {
            manaMax = items["Shield"].stats["AttackMana"];
        } 
        else if (items["WeaponOffhand"] != null)
        {
            manaMax = items["WeaponOffhand"].stats["AttackMana"];
        }
        return manaMax;
    }

    /// <summary>
    /// Artifact bonuses scale the amount before flooring; 10 exp with artifacts granting 20 and 30
    /// percent gives floor(10 × 1.5) = 15.
    /// </summary>
    public int GainExpBattle(int value)
    {
        value = Mathf.FloorToInt(value * GetExpMultiplier());
        return GainExp(value);
    }

    /// <summary>
    /// Each pass spends one threshold and recomputes it for the new level. From level 1 with 0 exp,
    /// gaining 12 passes 5 (level 2, 7 left), then 6 (level 3, 1 left), then stops at 9, returning
    /// 2.
    /// </summary>
    public int GainExp(int value)
    {
        if (hasFallen) return 0;
        int levelUps = 0;

        int expForNextLvl = GetExpForNextLevel();

        exp += value;
        while (exp >= expForNextLvl)
        {
            level++;
            levelUps++;
            // The main attribute follows the current profession, so the same gain raises different
            // stats depending on what is equipped.
            stats[GetMainAttribute()]++;
            statsGrowth[GetMainAttribute()]++;
            // Runs after level++, so a gold bonus is multiplied by the level just reached.
            IncreaseStatsFromArtifact(items["Artifact1"]);
            IncreaseStatsFromArtifact(items["Artifact2"]);
            exp -= expForNextLvl;
            expForNextLvl = GetExpForNextLevel();
        }
        return levelUps;
    }

    private float GetExpMultiplier()
    {
        // Each artifact's increasedExpPerc adds its percentage to a base of 1.
        float mult = 1;
        if (items["Artifact1"] != null && items["Artifact1"].specialStats.ContainsKey("increasedExpPerc"))
            mult += items["Artifact1"].specialStats["increasedExpPerc"] / 100f;
        if (items["Artifact2"] != null && items["Artifact2"].specialStats.ContainsKey("increasedExpPerc"))
            mult += items["Artifact2"].specialStats["increasedExpPerc"] / 100f;
        return mult;
    }

    /// <summary>
    /// Gold equals new level times lvlUpGoldPerLvl, so reaching level 4 with a bonus of 5 adds 20.
    /// Only STR, STA, INT, WIS and DEX bonuses exist; Speed and Weight are never raised here.
    /// </summary>
    private void IncreaseStatsFromArtifact(Item item)
    {
        if (item == null) return;
        if (item.specialStats.ContainsKey("lvlUpGoldPerLvl"))
        {
            MainManager.Instance.gold += level * item.specialStats["lvlUpGoldPerLvl"];
        }
        if (item.specialStats.ContainsKey("lvlUpSTR"))
        {
            stats["Strength"] += item.specialStats["lvlUpSTR"];
            statsGrowth["Strength"] += item.specialStats["lvlUpSTR"];
        }        
        if (item.specialStats.ContainsKey("lvlUpSTA"))
        {
            stats["Stamina"] += item.specialStats["lvlUpSTA"];
            statsGrowth["Stamina"] += item.specialStats["lvlUpSTA"];
        }
        if (item.specialStats.ContainsKey("lvlUpINT"))
        {
            stats["Intelligence"] += item.specialStats["lvlUpINT"];
            statsGrowth["Intelligence"] += item.specialStats["lvlUpINT"];
        }
        if (item.specialStats.ContainsKey("lvlUpWIS"))
        {
            stats["Wisdom"] += item.specialStats["lvlUpWIS"];
            statsGrowth["Wisdom"] += item.specialStats["lvlUpWIS"];
        }
        if (item.specialStats.ContainsKey("lvlUpDEX"))
        {
            stats["Dexterity"] += item.specialStats["lvlUpDEX"];
            statsGrowth["Dexterity"] += item.specialStats["lvlUpDEX"];
        }
    }

    /// <summary>
    /// Archer and Thief share Dexterity, Priest and Supporter share Wisdom, and any other
    /// profession, including "None", falls back to Stamina.
    /// </summary>
    public string GetMainAttribute()
    {
        string attribute = "";
        switch (GetProfession())
        {
            case "Knight":
                attribute = "Stamina";
                break;
            case "Warrior":
                attribute = "Strength";
                break;
            case "Mage":
                attribute = "Intelligence";
                break;
            case "Priest":
                attribute = "Wisdom";
                break;
            case "Archer":
                attribute = "Dexterity";
                break;
            case "Thief":
                attribute = "Dexterity";
                break;
            case "Supporter":
                attribute = "Wisdom";
                break;
            default:
                attribute = "Stamina";
                break;
        }
        return attribute;
    }

    public int GetExpForNextLevel()
    {
        // Level 4 needs floor(4^1.5) + 4 = 8 + 4 = 12 exp.
        return Mathf.FloorToInt(Mathf.Pow(level, 1.5f)) + 4;
    }

    /// <summary>
    /// Replaces each equipped item with a new Item built from it, leaving empty slots null.
    /// </summary>
    public void ReloadItems()
    {
        foreach (string type in new List<string>(items.Keys))
        {
            if (items[type] != null)
            {
                items[type] = new Item(items[type]);
            }
        }
    }

    /// <summary>
    /// Only a fallen dwarf can be revived; Artifact1 is checked before Artifact2, and only one
    /// Phoenix Feather is consumed per call.
    /// </summary>
    public bool Revive()
    {
        if (!hasFallen) return false;
        if (items["Artifact1"] != null && items["Artifact1"].title == "Phoenix Feather")
        {
            hasFallen = false;
            wasRevived = true;
            items["Artifact1"] = null;
        }
        else if (items["Artifact2"] != null && items["Artifact2"].title == "Phoenix Feather")
        {
            hasFallen = false;
            wasRevived = true;
            items["Artifact2"] = null;
        }

        return wasRevived;
    }

    public void UpdateBattleStats(Dictionary<string, int> battleStats)
    {
        // A dwarf that fell during the battle counts a death even when a feather revived it.
        if (hasFallen || wasRevived) statsBattle["Deaths"]++;
        statsBattle["Battles"]++;
        // The caller's dictionary must contain "kills"; the mere presence of "bockBeerUsed",
        // whatever its value, grants one Wisdom.
        statsBattle["Kills"] += battleStats["kills"];

        if (battleStats.ContainsKey("bockBeerUsed"))
        {
            stats["Wisdom"] += 1;
            statsGrowth["Wisdom"] += 1;
        }
    }
}
/// <summary>
/// Static text pools; the fallen templates use a {0} placeholder and the killing-spree templates
/// also use {1}, so formatting them needs that many arguments.
/// </summary>
public static class DwarfDatabase
{
    public static List<string> DwarfNames = new List<string>()
    {
        "Dalodurim", "Bofomir", "Fondomli", "Raggad", "Gammunli", "Thondin", "Bumrami", "Snabalum", "Gruzolim",
        "Hommomri", "Nodgrumlir", "Folmunli", "Dwoddorlim", "Gromrotum", "Brodumlim", "Glorir", "Durimdarlum",
        "Dwomrum", "Thungodil"
    };

    public static List<string> BattleStartMessages = new List<string>()
    {
        "So it begins...", "For Glory!", "Death to the green horde!", "For king and clan!", "May our hammers never fall!"
    };
    public static List<string> DwarfHasFallenMessages = new List<string>()
    {
        "{0} died gloriously!", "{0} has fallen in battle!", "{0} perished!", "{0} is no longer marching with us!",
        "{0} drew his last breath!", "{0} succumbed to his wounds!", "{0} joined the ancestors!"
    };

    public static List<string> KillingSpreeMessages = new List<string>()
    {
        "{0} is on a killing spree! ({1})", "{0} sent {1} foes into the eternal fires", "Bloodthirst! {0} has slain {1}!", "{0} obliterated {1}!"
    };
}
