/*
 * Keeps one persistent set of artifact templates and turns them into rolled copies whose rarity
 * and stats scale with a level. Awake keeps the first instance alive across scene loads and fills
 * the template list. GetArtifact and GetRandomArtifactForLevel look a template up by title and
 * pass it to CreateNewArtifact, which clones it, rolls a rarity and writes matching stats and
 * description. GetRandomArtifactForLevel remembers the names it has handed out for the current
 * level, so a batch of up to three draws for one level never repeats an artifact.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArtifactDatabase : MonoBehaviour
{
  public static ArtifactDatabase Instance;
  public List<Item> artifacts = new List<Item>();
  /// <summary>
  /// Names drawn since the last reset; it is cleared when the level changes or once it holds three
  /// names.
  /// </summary>
  private List<string> currentArtifactNames = new List<string>();
  private int currentLevel;
  private void Awake()
  {
    // A later copy destroys itself and returns before BuildDatabase, so Instance keeps pointing at
    // the first database.
    if (Instance != null)
    {
      Destroy(gameObject);
      return;
    }
    Instance = this;
    DontDestroyOnLoad(gameObject);
    // BuildDatabase assigns a new list, so any items already in artifacts are replaced.
    BuildDatabase();
  }

  public Item GetArtifact(string itemName)
  {
    Item foundItem = artifacts.Find(artifact => artifact.title == itemName);
    // The level comes from MainManager here rather than from a parameter, unlike
    // GetRandomArtifactForLevel.
    Item newItem = CreateNewArtifact(foundItem, MainManager.Instance.level);
    return newItem;
  }

  public Item GetRandomArtifactForLevel(int level)
  {
    // Example: a fourth draw at the same level finds three stored names, clears them and draws
    // from the full pool again.
    if (currentLevel != level || currentArtifactNames.Count >= 3)
    {
      currentLevel = level;
      currentArtifactNames.Clear();
    }
    List<string> possible = new List<string>();
    possible.Add("Gold Ore");
    possible.Add("Tungsten Ore");
    possible.Add("Ring of Blood");
    possible.Add("Razorblade Ring");
    possible.Add("Ring of Restoration");
    possible.Add("Amulet of Warding");
    possible.Add("Ring of Thunder");
    possible.Add("Mug of Everlasting Bock");
    possible.Add("Tome of Insight");
    possible.Add("Poison Vial");
    // Cane of the Ancient only joins the pool above level 50, and Phoenix Feather only in Death
    // mode.
    if (level > 50)
    {
      possible.Add("Cane of the Ancient");
    }

    if (SaveDataManager.Instance.GetModeForClan() == "Death")
    {
      possible.Add("Phoenix Feather");
    }

    // At most two names are stored when this runs, and the pool has at least ten, so it never
    // becomes empty.
    foreach (string name in currentArtifactNames)
    {
      possible.Remove(name);
    }

    // The integer Random.Range excludes its upper bound, so the index runs from 0 to Count - 1.
    int randIndex = Random.Range(0, possible.Count);
    string itemName = possible[randIndex];
    currentArtifactNames.Add(itemName);
    Item foundItem = artifacts.Find(artifact => artifact.title == itemName);
    Item newItem = CreateNewArtifact(foundItem, level);
    return newItem;
  }

  public float GetChanceForLevel(int level)
  {
    if (level < 21)
    {
      return 0f;
    }
    // The multiplication happens in float, so this is 0.005 per 20 levels: level 40 gives 0.01 and
    // level 21 gives 0.00525.
    return 0.005f * level / 20;
  }

  public Item CreateNewArtifact(Item item, int level)
  {
    Item newItem = new Item(item);

    // Levels up to 20 become 0, so at those levels the roll range is 0 to 0.2 and the item stays
    // at the base multiplier of 1.
    level = level - 20;
    if (level < 1)
    {
      level = 0;
    }
    // Example: level 60 becomes 40, giving minPower 0.4 and maxPower 0.2 * min(8, 5) = 1.0.
    // maxPower stops growing at 1.6 from level 90.
    float minPower = 0.2f * Mathf.Max(0, (level / 20.0f));
    float maxPower = 0.2f * Mathf.Min(8f, 1.0f + (level / 10.0f));
    // minPower reaches this cap only above level 140, so a roll can still land anywhere from 1.2
    // to 1.6.
    if (minPower > 1.2f)
    {
      minPower = 1.2f;
    }
    float roll = Random.Range(minPower, maxPower);
    float r = 0.3f;
    int mult = 1;
    // The checks run in sequence and each overwrites the last, so the highest threshold passed
    // wins. A roll of 0.75 passes 0.3 and 0.6 and ends as rare with mult 3. A roll of 0.3 or less
    // keeps the rarity copied from the template.
    if (roll > r * 1)
    {
      newItem.rarity = "good";
      mult = 2;
    }

    if (roll > r * 2)
    {
      newItem.rarity = "rare";
      mult = 3;
    }

    if (roll > r * 3)
    {
      newItem.rarity = "epic";
      mult = 4;
    }

    if (roll > r * 4)
    {
      newItem.rarity = "legendary";
      mult = 5;
    }

    // Mythic needs maxPower of at least 1.52, which first happens at level 86.
    if (roll >= 1.52f)
    {
      newItem.rarity = "mythic";
      mult = 6;
    }

    // Each case puts the same mult-based numbers into the description and into specialStats. A
    // title with no case keeps only the cloned template data.
    switch (newItem.title)
    {
      case "Gold Ore":
        newItem.description = string.Format("<color=#40c4ffff>-{0}%</color> speed, <color=#40c4ffff>+{1}%</color> weight. Gain level x30 gold on level up.", 4 + mult, 11 + 4 * mult);
        newItem.specialStats.Add("speedPerc", -4 - mult);
        newItem.specialStats.Add("weightPerc", 11 + 4 * mult);
        newItem.specialStats.Add("lvlUpGoldPerLvl", 30);
        break;
      case "Tungsten Ore":
        newItem.description = string.Format("<color=#40c4ffff>-{0}%</color> speed, <color=#40c4ffff>+{1}%</color> weight. Gain +1 STR on level up.", 8 + 2 * mult, 24 + 6 * mult);
        newItem.specialStats.Add("speedPerc", -8 - 2 * mult);
        newItem.specialStats.Add("weightPerc", 24 + 6 * mult);
        newItem.specialStats.Add("lvlUpSTR", 1);
        break;
      case "Phoenix Feather":
        newItem.description = "The wearer is immune to <color=#bd94ffff>burning</color>. Revives the dwarf holding it after battle. Will disappear after applying the effect.";
        newItem.specialStats.Add("immuneBurn", 1);
        // This fixed rarity overrides the rolled one, and the feather's stats do not use mult.
        newItem.rarity = "epic";
        break;
      case "Ring of Blood":
        newItem.description = string.Format("<color=#40c4ffff>+{0}%</color> chance to apply <color=#bd94ffff>bleeding</color> for 5s on attack. <color=#40c4ffff>{1}%</color> increased damage against <color=#bd94ffff>bleeding</color> targets.", 8 + 2 * mult, 12 + 3 * mult);
        newItem.specialStats.Add("chanceToBleed", 8 + 2 * mult);
        newItem.specialStats.Add("damageAgainstBleeding", 12 + 3 * mult);
        break;
      case "Razorblade Ring":
        newItem.description = string.Format("<color=#40c4ffff>+{0}%</color> crit chance and <color=#40c4ffff>+{1}%</color> crit damage", 4 + mult, 17 + 3 * mult);
        newItem.specialStats.Add("critChance", 4 + mult);
        newItem.specialStats.Add("critDamage", 17 + 3 * mult);
        break;
      case "Ring of Restoration":
        newItem.description = string.Format("Restores <color=#40c4ffff>{0:0.0}%</color> of max hp and removes 1 arrow every 2 seconds. Gain +1 STA on level up.", 2 + 0.5f * mult);
        // The percentage is stored as an int scaled by ten. For example, mult 3 gives 3.5% and
        // stores 35.
        newItem.specialStats.Add("lifeRegenPerc", (int)(10 * (2 + 0.5f * mult)));
        newItem.specialStats.Add("lifeRegenInterval", 2);
        newItem.specialStats.Add("lvlUpSTA", 1);
        break;
      case "Amulet of Warding":
        newItem.description = string.Format("<color=#40c4ffff>-{0}%</color> magic damage received. When taking fatal damage for the first time in a battle, will instead remove all debuffs and become <color=#bd94ffff>immune</color> for 3 seconds.", 22 + 3 * mult);
        newItem.specialStats.Add("resistMagic", 22 + 3 * mult);
        newItem.specialStats.Add("wardingAmulet", 1);
        break;
      case "Ring of Thunder":
        newItem.description = string.Format("UNIQUE. -55% thunder damage received. Enemy thunder spells will prioritize the wearer and restore <color=#40c4ffff>{0}</color> mana.", 8 + 2 * mult);
        newItem.specialStats.Add("resistThunder", 55);
        newItem.specialStats.Add("lightningRod", 1);
        newItem.specialStats.Add("manaRestoreOnThunder", 8 + 2 * mult);
        break;
      case "Mug of Everlasting Bock":
        newItem.description = string.Format("UNIQUE. Restores <color=#40c4ffff>{0}%</color> health when falling below 25% health. Become <color=#bd94ffff>DRUNK</color> for 10 seconds. 1 use per battle. Gain +1 permanent WIS on use.", 45 + 5 * mult);
        newItem.specialStats.Add("bockBeer", 1);
        newItem.specialStats.Add("bockBeerHealPerc", 45 + 5 * mult);
        break;
      case "Tome of Insight":
        newItem.description = string.Format("<color=#40c4ffff>+{0}%</color> battle EXP gained. Gain +1 INT on level up.", 20 + 5 * mult);
        newItem.specialStats.Add("increasedExpPerc", 20 + 5 * mult);
        newItem.specialStats.Add("lvlUpINT", 1);
        break;
      case "Cane of the Ancient":
        // Both placeholders show the same value, which is stored as the single caneOfTheAncient
        // stat.
        newItem.description = string.Format("UNIQUE. -50% speed, <color=#40c4ffff>-{0}%</color> damage received and <color=#40c4ffff>+{0}%</color> damage dealt.", 20 + 5 * mult);
        newItem.specialStats.Add("caneOfTheAncient", 20 + 5 * mult);
        break;
      case "Poison Vial":
        newItem.description = string.Format("<color=#40c4ffff>+{0}%</color> chance to <color=#bd94ffff>poison</color> for 10 seconds on attack. Apply an additional stack of <color=#bd94ffff>poison</color> for 10 seconds on single target ultimate. Gain +1 DEX on level up.", 4 + mult);
        newItem.specialStats.Add("chanceToPoison", 4 + mult);
        newItem.specialStats.Add("poisonVial", 1);
        newItem.specialStats.Add("lvlUpDEX", 1);
        break;
    }

    return newItem;
  }

  /// <summary>
  /// Templates are looked up by title, so each title here must match the strings used in the draw
  /// pool and in the switch cases.
  /// </summary>
  private void BuildDatabase()
  {
    artifacts = new List<Item>
		{
			new Item(1000, "ore_gold", "Gold Ore", "Artifact", 3000),
			new Item(1001, "ore_tungsten", "Tungsten Ore", "Artifact", 4000),
			new Item(1002, "phoenix_feather", "Phoenix Feather", "Artifact", 3500),
			new Item(1003, "ring_blood", "Ring of Blood", "Artifact", 7000),
			new Item(1004, "ring_razorblade", "Razorblade Ring", "Artifact", 3000),
			new Item(1005, "ring_restoration", "Ring of Restoration", "Artifact", 4000),
			new Item(1006, "amulet_warding", "Amulet of Warding", "Artifact", 4500),
			new Item(1007, "ring_thunder", "Ring of Thunder", "Artifact", 3000),
			new Item(1008, "strong_beer", "Mug of Everlasting Bock", "Artifact", 8000),
			new Item(1009, "tome_of_insight", "Tome of Insight", "Artifact", 4500),
			new Item(1010, "cane_of_the_ancient", "Cane of the Ancient", "Artifact", 8000),
			new Item(1011, "vial_poison", "Poison Vial", "Artifact", 5000),
		};
  }
}
