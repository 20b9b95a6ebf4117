/*
 * Derives a dwarf's numbers in layers: base stats plus the gear slots' stats
 * (GetStatsWithoutArtifacts), then artifact special stats scaling speed and weight and the weapon
 * setting the attack fields (GetTotalStats), then zero attack fields when there is no weapon
 * (GetStatsWithAttack). The public methods for HP, attacks, ultimate and passive numbers,
 * secondary stats and comparisons rebuild these dictionaries from the dwarf on each call, so
 * nothing is cached and every result follows the dwarf's current items. Awake keeps one instance
 * across scenes, reached through Instance.
 */
using System.Collections.Generic;
using UnityEngine;

// Computes a dwarf's numbers from its base stats, items and artifacts.
public class DwarfHelpers : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; any later copy destroys its own object, so Instance keeps pointing
	/// to the first.
	/// </summary>
	public static DwarfHelpers Instance;

	// Slots of the gear; the artifact slots are counted apart.
	private static List<string> gearSlots = new List<string> { "WeaponMainhand", "WeaponOffhand", "Helmet", "Shoulders", "Shield" };

	/// <summary>
	/// IsUltimateSingleTargetDamage matches these by exact name.
	/// </summary>
	private static List<string> singleTargetUltimates = new List<string> { "Execute", "Bloodseeker", "Dancing Dagger", "Axe Throw", "Staggering Shot" };

	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;

		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Example: Speed 10 from base and gear with speedPerc 20 gives 10 * 120 / 100 = 12; the
	/// integer division truncates, so 11 with speedPerc 5 stays 11.
	/// </summary>
	public Dictionary<string, int> GetTotalStats(Dwarf dwarf)
	{
		Dictionary<string, int> totalStats = GetStatsWithoutArtifacts(dwarf);

		Dictionary<string, int> specialStats = GetSpecialStatsFromArtifacts(dwarf);
		totalStats["Speed"] = totalStats["Speed"] * (100 + GetValue(specialStats, "speedPerc")) / 100;
		totalStats["Weight"] = totalStats["Weight"] * (100 + GetValue(specialStats, "weightPerc")) / 100;
		// Only the key's presence counts, not its value; the halving comes after the percentage,
		// so 12 becomes 6.
		if (specialStats.ContainsKey("caneOfTheAncient"))
		{
			totalStats["Speed"] /= 2;
		}

		// The weapon's attack comes from the main-hand, else the off-hand weapon.
		Item weapon = dwarf.items["WeaponMainhand"];
		Item offhand = dwarf.items["WeaponOffhand"];
		// An off-hand weapon alone is used as the main weapon, and offhand is cleared so its
		// numbers are not added a second time.
		if (weapon == null)
		{
			weapon = offhand;
			offhand = null;
		}
		// Without any weapon the attack keys stay absent; GetStatsWithAttack fills them with 0.
		if (weapon != null)
		{
			totalStats["AttackMin"] = weapon.stats["AttackMin"];
			totalStats["AttackMax"] = weapon.stats["AttackMax"];
			totalStats["AttackSpeed"] = weapon.stats["AttackSpeed"];
			// A main-hand and off-hand dagger pair: damage adds up, attack speed is the average.
			if (offhand != null)
			{
				totalStats["AttackMin"] += offhand.stats["AttackMin"];
				totalStats["AttackMax"] += offhand.stats["AttackMax"];
				// Example: attack speeds 100 and 120 average to 110; an odd sum rounds down.
				totalStats["AttackSpeed"] = (totalStats["AttackSpeed"] + offhand.stats["AttackSpeed"]) / 2;
			}
		}
		return totalStats;
	}

	public int GetMaxHP(Dwarf dwarf)
	{
		// Example: a total Stamina of 25 gives 250 HP.
		return 10 * GetTotalStats(dwarf)["Stamina"];
	}

	public int GetNumItemsEquipped(Dwarf dwarf)
	{
		int count = 0;
		// Counts every slot holding an item, artifact slots included.
		foreach (Item item in dwarf.items.Values)
		{
			if (item != null)
			{
				count++;
			}
		}
		return count;
	}

	// Damage range of an attack, or the heal of a priest.
	public List<int> GetBaseAttack(Dwarf dwarf)
	{
		Dictionary<string, int> stats = GetStatsWithAttack(dwarf);
		// A priest gets one value instead of a min-max pair, so callers must check the list's
		// length.
		if (dwarf.GetProfession() == "Priest")
		{
			return new List<int> { stats["Intelligence"] };
		}
		int mainAttribute = stats[dwarf.GetMainAttribute()];
		// Example: a weapon of 4 - 8 and a main attribute of 10 give 14 - 18; the main attribute's
		// name must be a key of the stats.
		return new List<int> { stats["AttackMin"] + mainAttribute, stats["AttackMax"] + mainAttribute };
	}

	// Numbers of the ultimate in the order DwarfStats reads them and the description shows them.
	public List<int> GetUltimateScalingNumbers(Dwarf dwarf)
	{
		Dictionary<string, int> stats = GetStatsWithAttack(dwarf);
		List<int> baseAttack = GetBaseAttack(dwarf);
		int intelligence = stats["Intelligence"];
		// Melee hits deal strength plus the weapon's damage (DwarfStats.getAttackMelee).
		int meleeMin = stats["AttackMin"] + stats["Strength"];
		int meleeMax = stats["AttackMax"] + stats["Strength"];

		// The list's length depends on the ultimate: two for a damage range, three for Piercing
		// Arrow, two for Phoenix and Thunderstorm, one for heals and Pyromaniac, and none for an
		// ultimate without a case.
		switch (dwarf.getUltimate())
		{
			case "Execute":
				// Example: melee 10 - 16 gives 15 - 24; the cast to int truncates.
				return new List<int> { (int)(1.5f * meleeMin), (int)(1.5f * meleeMax) };
			case "Shatter":
			case "Bloodseeker":
				return new List<int> { meleeMin, meleeMax };
			case "Dancing Dagger":
				int critDamage = GetSecondaryStatsDisplay(dwarf)["Crit Damage"];
				// Crit Damage is a percentage: 150 turns melee 10 - 16 into 15 - 24.
				return new List<int> { meleeMin * critDamage / 100, meleeMax * critDamage / 100 };
			case "Axe Throw":
				return new List<int> { 2 * meleeMin, 2 * meleeMax };
			case "Arrowgance":
			case "Staggering Shot":
			case "Avalanche":
			case "Avatar of Fire":
				// These scale with the main attribute through GetBaseAttack rather than with
				// strength.
				return baseAttack;
			case "Piercing Arrow":
				// The third number is the pierce count: Dexterity 21 gives 5 + 3 = 8.
				return new List<int> { baseAttack[0], baseAttack[1], 5 + stats["Dexterity"] / 7 };
			case "Phoenix":
				// Only the top of the damage range is used; Intelligence 25 gives 3 + 2 = 5
				// targets.
				return new List<int> { baseAttack[1], 3 + intelligence / 10 };
			case "Thunderstorm":
				return new List<int> { baseAttack[1], 3 + intelligence / 12 };
			case "Pyromaniac":
				return new List<int> { intelligence / 2 };
			case "Stossgebet":
				return new List<int> { 4 * intelligence };
			case "Healing Rain":
				return new List<int> { 2 * intelligence };
			case "Guardian":
				return new List<int> { 3 * intelligence };
		}
		return new List<int>();
	}

	public bool IsUltimateSingleTargetDamage(Dwarf dwarf)
	{
		return singleTargetUltimates.Contains(dwarf.getUltimate());
	}

	public Dictionary<string, int> GetSpecialStatsFromArtifacts(Dwarf dwarf)
	{
		Dictionary<string, int> specialStats = new Dictionary<string, int>();
		Item artifact1 = dwarf.items["Artifact1"];
		Item artifact2 = dwarf.items["Artifact2"];
		// Artifact1 always counts; a null artifact adds nothing.
		AddSpecialStats(specialStats, artifact1);
		// A UNIQUE artifact counts once.
		if (artifact1 == null || artifact2 == null || artifact1.title != artifact2.title || !artifact2.description.StartsWith("UNIQUE"))
		{
			// Two copies of an artifact whose description doesn't start with UNIQUE both add their
			// values.
			AddSpecialStats(specialStats, artifact2);
		}
		return specialStats;
	}

	public Dictionary<string, int> GetPassives(Dwarf dwarf)
	{
		Dictionary<string, int> passives = new Dictionary<string, int>();
		// Only the gear slots count; artifact special stats are gathered by
		// GetSpecialStatsFromArtifacts instead.
		foreach (string slot in gearSlots)
		{
			AddSpecialStats(passives, dwarf.items[slot]);
		}
		return passives;
	}

	// Numbers of a passive in the order its description shows them.
	public List<int> GetPassiveScalingNumbers(Dwarf dwarf, string passive)
	{
		Dictionary<string, int> stats = GetTotalStats(dwarf);
		// The fixed 25 and 50 are chances in percent; the stat values are what the effect scales
		// with. Unknown passives get an empty list.
		switch (passive)
		{
			case "Fire Arrows":
			case "Ice Arrows":
				return new List<int> { stats["Intelligence"], 25 };
			case "Poison Arrows":
				return new List<int> { 25, stats["Dexterity"] };
			case "Poison Blade":
				return new List<int> { 50, stats["Dexterity"] };
			case "Bleeding Blade":
				return new List<int> { 50 };
		}
		return new List<int>();
	}

	// The secondary stats as DwarfStats computes them; attack speed in hundredths of attacks a second.
	public Dictionary<string, int> GetSecondaryStatsDisplay(Dwarf dwarf)
	{
		Dictionary<string, int> stats = GetStatsWithAttack(dwarf);
		Dictionary<string, int> specialStats = GetSpecialStatsFromArtifacts(dwarf);
		int dodgeChance = 0;
		if (dwarf.GetProfession() == "Thief")
		{
			// Example: Dexterity 50 gives 100 * (1 - 200 / 250) = 20 percent; the chance nears but
			// never reaches 100.
			dodgeChance = (int)(100 * (1f - 200f / (200 + stats["Dexterity"])));
		}
		// Life Regen counts lifeRegenPerc in thousandths of max HP: 300 HP with a value of 5 gives
		// 1.5, truncated to 1. Attack Speed 100 plus Dexterity 20 shows 120.
		return new Dictionary<string, int>
		{
			{"Crit Chance", 15 + GetValue(specialStats, "critChance")},
			{"Crit Damage", 150 + GetValue(specialStats, "critDamage")},
			{"Dodge Chance", dodgeChance},
			{"Life Regen", (int)(GetMaxHP(dwarf) * GetValue(specialStats, "lifeRegenPerc") / 1000f)},
			{"Attack Speed", stats["AttackSpeed"] + stats["Dexterity"]},
			{"Bleed Chance", GetValue(specialStats, "chanceToBleed")},
			{"Poison Chance", GetValue(specialStats, "chanceToPoison")}
		};
	}

	// Change of every stat if the item were equipped.
	public Dictionary<string, int> CompareItem(Dwarf dwarf, Item item)
	{
		// Works on a copy of the dwarf so the real one keeps its gear; GiveItem decides which slot
		// the item takes.
		Dwarf equipped = new Dwarf(dwarf);
		equipped.GiveItem(new Item(item));
		Dictionary<string, int> current = GetStatsWithAttack(dwarf);
		Dictionary<string, int> difference = GetStatsWithAttack(equipped);
		// Both dictionaries come from GetStatsWithAttack and hold the same keys, attack keys
		// included, so every subtraction finds its key. Example: Strength 10 now and 13 with the
		// item gives 3.
		foreach (string stat in current.Keys)
		{
			difference[stat] -= current[stat];
		}
		return difference;
	}

	public Dictionary<string, int> GetMainStatIncreaseFromItems(Dwarf dwarf)
	{
		Dictionary<string, int> increase = new Dictionary<string, int>();
		// Each equipped gear item is read for every stat key of the dwarf; with no gear each entry
		// is 0.
		foreach (string stat in dwarf.stats.Keys)
		{
			increase[stat] = 0;
			foreach (string slot in gearSlots)
			{
				if (dwarf.items[slot] != null)
				{
					increase[stat] += dwarf.items[slot].stats[stat];
				}
			}
		}
		return increase;
	}

	public Dictionary<string, int> GetMainStatChangeFromArtifacts(Dwarf dwarf)
	{
		// Example: Speed 10 before artifacts and 12 after gives 2; with caneOfTheAncient it
		// becomes 6, giving -4.
		Dictionary<string, int> change = GetStatsWithoutArtifacts(dwarf);
		Dictionary<string, int> totalStats = GetTotalStats(dwarf);
		foreach (string stat in dwarf.stats.Keys)
		{
			change[stat] = totalStats[stat] - change[stat];
		}
		return change;
	}

	private Dictionary<string, int> GetStatsWithoutArtifacts(Dwarf dwarf)
	{
		Dictionary<string, int> stats = GetMainStatIncreaseFromItems(dwarf);
		foreach (string stat in dwarf.stats.Keys)
		{
			// The gear sum plus the base value gives each stat before artifacts.
			stats[stat] += dwarf.stats[stat];
		}
		return stats;
	}

	// Total stats with the weapon's attack stats, 0 without a weapon.
	private Dictionary<string, int> GetStatsWithAttack(Dwarf dwarf)
	{
		Dictionary<string, int> stats = GetTotalStats(dwarf);
		// The keys are added only when GetTotalStats found no weapon, so callers can read the
		// attack keys without checking.
		if (!stats.ContainsKey("AttackMin"))
		{
			stats["AttackMin"] = 0;
			stats["AttackMax"] = 0;
			stats["AttackSpeed"] = 0;
		}
		return stats;
	}

	private void AddSpecialStats(Dictionary<string, int> sum, Item item)
	{
		if (item == null)
		{
			return;
		}
		foreach (KeyValuePair<string, int> entry in item.specialStats)
		{
			// The first item to carry a key sets it and later ones add to it, except
			// lifeRegenInterval, which keeps the first value.
			if (!sum.ContainsKey(entry.Key))
			{
				sum[entry.Key] = entry.Value;
			}
			else if (entry.Key != "lifeRegenInterval") // an interval is not added up
			{
				sum[entry.Key] += entry.Value;
			}
		}
	}

	private int GetValue(Dictionary<string, int> stats, string key)
	{
		// Missing special stats count as 0, so a dwarf without artifacts has a crit chance of 15
		// and crit damage of 150.
		return stats.ContainsKey(key) ? stats[key] : 0;
	}
}
