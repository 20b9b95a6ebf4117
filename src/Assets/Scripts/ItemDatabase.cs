/*
 * Holds the game's fixed item catalogue as a singleton that survives scene loads, and turns
 * catalogue entries into randomized copies scaled to a level. Awake keeps only the first instance
 * and fills the list through BuildDatabase, so every lookup depends on that having run. The
 * GetItem, GetItemScaled, GetRandomItem and GetRandomItemForLevel methods find a base entry by id
 * or title and hand it to CreateNewItem. CreateNewItem copies the entry, rolls stat bonuses from
 * the level and picks a rarity from the average roll. That rarity string then sets the display
 * colour through GetRarityColorHex and GetRarityColor, and the price through GetItemTotalCost and
 * rarityValues, while GetMaxNumberItems and GetDropChance give level-based loot limits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using FullSerializer;

/// <summary>
/// A MonoBehaviour, so it must be attached to a GameObject in a scene; Instance stays null until
/// one such object has run Awake.
/// </summary>
public class ItemDatabase : MonoBehaviour
{
	/// <summary>
	/// Public, so Unity serializes it and may show inspector values, but BuildDatabase replaces the
	/// whole list in Awake. In the built catalogue, entry n has id n, and GetRandomItem relies on
	/// that match between list position and id.
	/// </summary>
	public List<Item> items = new List<Item>();

	/// <summary>
	/// Set by the first instance to run Awake and never cleared here; code that reads it before
	/// that gets null.
	/// </summary>
	public static ItemDatabase Instance;

	/// <summary>
	/// Ranks each rarity name from 0 to 5 for use as the exponent in GetItemTotalCost. These six
	/// keys are the only rarities CreateNewItem assigns, and a rarity string outside them makes the
	/// indexer lookup throw KeyNotFoundException.
	/// </summary>
	public static Dictionary<string, int> rarityValues = new Dictionary<string, int> 
	{
		{ "normal", 0 },
		{ "good", 1 },
		{ "rare", 2 },
		{ "epic", 3 },
		{ "legendary", 4 },
		{ "mythic", 5 },
	};

	void Awake()
	{
		// Any later instance removes itself, so the catalogue is built only once and Instance
		// keeps pointing at the first.
		if (Instance != null) 	
		{
			Destroy(gameObject);
			// Destroy takes effect only at the end of the frame, so without this return the
			// duplicate would still overwrite Instance and rebuild the list.
			return;
		}
		Instance = this;

		// Keeps the object and its list alive across scene loads, so Instance never points at a
		// destroyed object after a scene change.
		DontDestroyOnLoad (gameObject);

		// Other scripts' Awake may run before this one and would then see an empty list; lookups
		// made from Start onward find it filled.
		BuildDatabase ();
	}

	/// <summary>
	/// Maps an item's rarity to an RGBA hex string, where the last two digits are alpha. For
	/// example, "epic" gives "#bd94ffff", and any unlisted value gives opaque white.
	/// </summary>
	public string GetRarityColorHex(Item item)
	{
		var colorHex = "#000000ff"; // black

		// Matching is exact and case-sensitive, so "Rare" or "rare " falls through to the default
		// case.
		switch (item.rarity)
		{
			case "mythic" : colorHex = "#990000ff";
				break;
			case "legendary" : colorHex = "#ffa500ff";
				break;
			case "epic" : colorHex = "#bd94ffff";
				break;
			case "rare" : colorHex = "#00bfffff";
				break;
			case "good" : colorHex = "#42dd42ff";
				break;
			case "normal" : colorHex = "#dededeff";
				break;
			// Reached for any rarity string outside the six names, including an empty one.
			default : colorHex = "#ffffffff"; //white
				break;
		}
		return colorHex;
	}

	/// <summary>
	/// Converts the hex from GetRarityColorHex into a Unity Color through
	/// ColorUtility.TryParseHtmlString, which reads the trailing "ff" of every string above as full
	/// alpha.
	/// </summary>
	public Color GetRarityColor(Item item) 
	{
		// Fallback used only if parsing fails; this three-argument Color constructor sets alpha to
		// 1, so the result is opaque black.
		Color myColor = new Color(0f,0f,0f);

		Color parsedColor;
		if (ColorUtility.TryParseHtmlString(GetRarityColorHex(item), out parsedColor))
		{
			myColor = parsedColor;
		}

		return myColor;
	}

	/// <summary>
	/// Scales the base cost by 1.4 raised to the rarity rank, then truncates toward zero. For
	/// example, cost 100 gives 140 at "good" (1.4), 196 at "rare" (1.96) and 384 at "legendary"
	/// (3.8416).
	/// </summary>
	public int GetItemTotalCost(Item item)
	{
		// The cast drops the fraction, so 60 × 1.4 = 84.0 stays 84, but 35 × 1.96 = 68.6 becomes
		// 68.
		return ((int)(item.cost * (Mathf.Pow (1.4f, rarityValues[item.rarity]))));
	}

	/// <summary>
	/// Looks up the entry by id and rolls it at the current game level read from
	/// MainManager.Instance.level, so MainManager must already exist.
	/// </summary>
	public Item GetItem(int id)
	{
		// Each call makes a fresh copy with new random bonuses, so two calls with the same id
		// usually return different stats and rarities.
		return CreateNewItem( items.Find(item => item.id == id), MainManager.Instance.level );
	}

	/// <summary>
	/// Returns the catalogue object itself, not a copy, so changing its fields or stats alters
	/// every later item created from it.
	/// </summary>
	public Item GetItemBase(int id)
	{
		// List.Find returns the first match, or null when no entry has the id.
		return items.Find(item => item.id == id);
	}

	/// <summary>
	/// Same as the id overload, but matches the title exactly and case-sensitively, then rolls the
	/// item at the current game level.
	/// </summary>
	public Item GetItem(string itemName)
	{
		return CreateNewItem( items.Find(item => item.title == itemName), MainManager.Instance.level );
	}

	/// <summary>
	/// Rolls the named entry at the given level instead of the game's current level, for example to
	/// preview or award an item at a fixed level.
	/// </summary>
	public Item GetItemScaled(string itemName, int itemLevelScale)
	{
		return CreateNewItem(items.Find(item => item.title == itemName), itemLevelScale);
	}

	/// <summary>
	/// Picks any catalogue entry with equal chance, including entries that GetRandomItemForLevel
	/// never offers, such as the Wooden Bow or Dragon Staff.
	/// </summary>
	public Item GetRandomItem()
	{
		// The integer overload of Random.Range excludes its upper bound, so with 86 entries this
		// yields 0 to 85.
		var selection = Random.Range(0, items.Count);
		// The index is passed as an id; this works because BuildDatabase gives each entry an id
		// equal to its position.
		return GetItem(selection);
	}

	/// <summary>
	/// Returns a roughly bell-shaped value between minValue and maxValue using the Marsaglia polar
	/// method. The result is centred on their midpoint and clamped to the range.
	/// </summary>
	public static float RandomGaussian(float minValue = 0.0f, float maxValue = 1.0f)
	{
		float u, v, S;

		// Draws points in the square from -1 to 1 until one falls strictly inside the unit circle;
		// about 79 percent of draws are accepted.
		do
		{
			u = 2.0f * Random.value - 1.0f;
			v = 2.0f * Random.value - 1.0f;
			// S is the squared distance from the origin, and the loop rejects any point with S at
			// or beyond 1.
			S = u * u + v * v;
		}
		while (S >= 1.0f);

		// Standard Normal Distribution
		float std = u * Mathf.Sqrt(-2.0f * Mathf.Log(S) / S);

		// Normal Distribution centered between the min and max value
		// and clamped following the "three-sigma rule"
		float mean = (minValue + maxValue) / 2.0f;
		// Puts the range ends three standard deviations from the centre. For minValue 0 and
		// maxValue 1, mean is 0.5 and sigma is about 0.167.
		float sigma = (maxValue - mean) / 3.0f;
		// The clamp catches the rare draws beyond three sigma, so the result never leaves the
		// given range.
		return Mathf.Clamp(std * sigma + mean, minValue, maxValue);
	}

	/// <summary>
	/// Builds the pool of titles that can drop at this level, then rolls one of them with equal
	/// chance at that same level.
	/// </summary>
	public Item GetRandomItemForLevel(int level)
	{
		// Entries are matched against catalogue titles by exact string, so renaming an item in
		// BuildDatabase needs the same change here. Every name currently listed matches one
		// catalogue title.
		var itemNames = new List<string>();

		// These 28 names are available at every level, including level 0 and below.
		itemNames.Add("Battle Axe");
		itemNames.Add("Warhammer");
		itemNames.Add("Hammer of Wrath");
		itemNames.Add("Bow of Wrath");
		itemNames.Add("Helmet of Wrath");
		itemNames.Add("Shoulders of Wrath");
		itemNames.Add("Copper Helmet");
		itemNames.Add("Copper Shoulders");
		itemNames.Add("Knight Helmet");
		itemNames.Add("Knight Shoulders");
		itemNames.Add("Golden Shield");
		itemNames.Add("Steel Helmet");
		itemNames.Add("Red Steel Shoulders");
		itemNames.Add("Wizard Hat");
		itemNames.Add("Cloth Shoulders");
		itemNames.Add("Wizard Staff");
		itemNames.Add("Warblade");
		itemNames.Add("Assassins Blade");
		itemNames.Add("Assassins Razor");
		itemNames.Add("Assassins Mask");
		itemNames.Add("Assassins Shoulders");
		itemNames.Add("Staff of Water");
		itemNames.Add("Divine Staff");
		itemNames.Add("Divine Crown");
		itemNames.Add("Divine Shoulders");
		itemNames.Add("Dwarven Dual Axe");
		itemNames.Add("Dwarven Helmet");
		itemNames.Add("Dwarven Cloak");
			
		// Each threshold is strictly greater-than, so level 5 lacks the Electric Staff and level 6
		// has it.
		if (level > 5)
		{
			itemNames.Add("Electric Staff");
		}
		
		// From level 11 the pool holds 34 names: the 28 base names, the Electric Staff and these
		// five.
		if (level > 10)
		{
			itemNames.Add("Golden Knight Helmet");
			itemNames.Add("Golden Spear");
			itemNames.Add("Bulwark");
			itemNames.Add("Bastion");
			itemNames.Add("Banner of War");
		}

		if (level > 15)
		{
			itemNames.Add("Frostsinger");
		}

		if (level > 20)
		{
			itemNames.Add("Bow of the Sun Archer");
			itemNames.Add("Helmet of the Sun Archer");
			itemNames.Add("Quiver of the Sun Archer");
		}

		if (level > 25)
		{
			itemNames.Add("Benediction");
		}

		if (level > 30)
		{
			itemNames.Add("White Death");
			itemNames.Add("White Demise");
			itemNames.Add("White Reavers Hood");
			itemNames.Add("White Reavers Cape");
		}

		if (level > 35)
		{
			itemNames.Add("Worldbreaker");
			itemNames.Add("Titan Faceguard");
			itemNames.Add("Titan Shoulderguards");
		}

		if (level > 40)
		{
			itemNames.Add("Quiver of Blight");
		}

		if (level > 45)
		{
			itemNames.Add("Moonlight Bow");
			itemNames.Add("Moonlight Quiver");
			itemNames.Add("Moonlight Hood");
		}

		if (level > 50)
		{
			itemNames.Add("Djinn Staff");
			itemNames.Add("Djinn Headcover");
			itemNames.Add("Djinn Shoulderwraps");
		}

		if (level > 60)
		{
			itemNames.Add("Serpent Staff");
		}

		if (level > 70)
		{
			itemNames.Add("Golden Pauldrons");
		}

		// Runs after all additions and drops six low-tier base items from level 51 onward. For
		// example, at level 55 the pool goes from 53 names to 47, and above 70 it holds 49.
		if (level > 50)
		{
			// List.Remove deletes the first matching name and does nothing if the name is absent.
			itemNames.Remove("Copper Helmet");
			itemNames.Remove("Copper Shoulders");
			itemNames.Remove("Knight Shoulders");
			itemNames.Remove("Golden Shield");
			itemNames.Remove("Steel Helmet");
			itemNames.Remove("Cloth Shoulders");
		}

		// Each name in the pool has equal odds; with 34 names at level 12, each has a 1 in 34
		// chance.
		var roll = Random.Range(0, itemNames.Count);
		// The pick is rolled at the requested level, not the game's current level.
		return CreateNewItem (items.Find (item => item.title == itemNames[roll]), level);
	}

	/// <summary>
	/// Title-based twin of the id version: it returns the shared catalogue object, or null when no
	/// title matches.
	/// </summary>
	public Item GetItemBase(string itemName)
	{
		return items.Find(item => item.title == itemName);
	}

	/// <summary>
	/// Returns a new item based on the given entry, with each eligible stat raised by a random
	/// bonus that grows with level. The rarity comes from the average size of those bonuses
	/// relative to the base stats. The base entry's stats are never modified.
	/// </summary>
	public Item CreateNewItem(Item item, int level)
	{
		// Copies the entry's fields through Item's copy constructor; the stats are replaced below
		// with the rolled dictionary.
		var copy = new Item(item);
		// A separate dictionary keeps the rolls from writing into the catalogue entry's own stats.
		var newStats = new Dictionary<string, int>(item.stats);
		// Looping over this key snapshot lets the loop assign newStats[key] without enumerating
		// the dictionary it is changing.
		var keys = new List<string> (newStats.Keys);

		// min and max stay 0 for items without attack stats, so the check after the loop does
		// nothing for them.
		int min = 0;
		int max = 0;

		// The lower bonus factor is level / 100. For example, it is 0 at level 0, 0.2 at level 20
		// and 1.0 at level 100.
		var itemLevelFactorMin = 0.2f * Mathf.Max(0, (((float)level) / 20f));
		// The upper bonus factor is 0.2 + level / 50, capped at 1.6 from level 70. For example, it
		// is 0.2 at level 0 and 0.6 at level 20.
		var itemLevelFactorMax = 0.2f * Mathf.Min(8f, 1f + ((float)level / 10f));

		// Caps any single bonus at 1.6 times the base stat, rounded up.
		var multiplierModifier = 1.6f;

		// The lower factor reaches this 1.2 cap at level 120 and stays there, keeping the bonus
		// range open below the 1.6 upper cap.
		if (itemLevelFactorMin > 1.2f)
		{
			itemLevelFactorMin = 1.2f;
		}

		// Sum of bonus-to-base ratios, later averaged to choose the rarity.
		float totalRolls = 0.0f;
		// Counts only the stats that were rolled; it stays 0 for an item whose stats are all zero
		// or excluded.
		int statCount = 0;

		foreach (string key in keys)
		{
			// Contains matches substrings, so any key holding "AttackMana" keeps its base value
			// and is left out of the rarity average.
			if (key.Contains ("AttackMana")) continue; // no mana issues!* and attack speed!

			// AttackSpeed is likewise never rolled. Weight is not excluded, so it is raised like
			// any other stat and counts toward the rarity.
			if (key.Contains ("AttackSpeed")) continue;

			// Skipping zero stats keeps missing bonuses at zero and prevents the division by zero
			// in the ratio below.
			if (newStats [key] == 0) continue;

			int randStat = 0;

			statCount++;

			// The integer Random.Range excludes its upper bound. For example, a base of 10 at
			// level 20 draws from (int)2.0 = 2 up to ceil(6.5) = 7, giving a bonus of 2 to 6. A
			// base of 2 at level 0 draws from 0 up to ceil(0.9) = 1, so its bonus is always 0.
			randStat = Random.Range(
				(int)(newStats [key] * itemLevelFactorMin), 
				Mathf.CeilToInt(newStats [key] * itemLevelFactorMax + 0.5f) );

			// For a base of 10 this cap is ceil(16.0) = 16.
			var maxRoll = Mathf.CeilToInt(multiplierModifier * newStats[key]);

			if (randStat > maxRoll)
			{
				randStat = maxRoll;
			}

			// The ratio is measured against the unmodified base, because newStats[key] is updated
			// only on the next line. For example, a bonus of 4 on a base of 10 adds 0.4.
			totalRolls += (1.0f * randStat) / newStats[key];

			// The stat becomes base plus bonus, so a base of 10 with a bonus of 4 becomes 14.
			newStats [key] += randStat;

			// Records the rolled attack bounds so the two can be compared once both are known.
			if (key.Contains ("AttackMin"))
			{
				min = newStats [key];
			}
			if (key.Contains ("AttackMax"))
			{
				max = newStats [key];
			}
		}

		// Separate rolls can push AttackMin past AttackMax. For example, the Assassins Blade (5 to
		// 6) at level 20 can roll a minimum of 8 and a maximum of 7, and the line below then sets
		// the minimum to 6.
		if (min > max)
		{
			// Assumes both keys exist, which holds for every item that records a nonzero min here.
			newStats ["AttackMin"] = newStats ["AttackMax"] - 1;
		}

		// Attaches the rolled dictionary; the copy's stats no longer share storage with the
		// catalogue entry.
		copy.stats = newStats;

		// With statCount 0, as for the Recruit Helmet, this is 0/0 and gives NaN. Every comparison
		// below is then false, so the copied rarity is kept.
		totalRolls = totalRolls / statCount;

		// The rarity steps are multiples of 0.3 on the average ratio: above 0.3, 0.6, 0.9 and 1.2.
		var itemRarityFactor = 0.3f;

		// Each later test overrides the earlier ones, so the highest threshold passed wins. An
		// average of 0.3 or less keeps the rarity copied from the entry.
		if (totalRolls > itemRarityFactor * 1f)
		{
			copy.rarity = "good";
		}
		if (totalRolls > itemRarityFactor * 2f)
		{
			copy.rarity = "rare";
		}
		if (totalRolls > itemRarityFactor * 3f)
		{
			copy.rarity = "epic";
		}
		if (totalRolls > itemRarityFactor * 4f)
		{
			copy.rarity = "legendary";
		}
		// Mythic needs an average of at least 1.52, close to the 1.6 cap on any single bonus, so
		// nearly every rolled stat must come out near its maximum.
		if (totalRolls >= 1.52f)
		{
			copy.rarity = "mythic";
		}

		return copy;
	}

	/// <summary>
	/// One item at levels 0 to 9, two at 10 to 19 and so on, capped at 8 from level 70; the integer
	/// division drops the remainder, so level 25 gives 3.
	/// </summary>
	public int GetMaxNumberItems(int level)
	{
		return Mathf.Min(8, ((level/10) + 1));
	}

	/// <summary>
	/// Starts at 15 percent and shrinks by 2 percent per level, has a floor of 4 percent, and is
	/// then raised 20 percent per thief.
	/// </summary>
	public float GetDropChance(int level)
	{
		var dropChance = 0.15f;

		// For example, level 10 gives 0.15 × 0.817 ≈ 0.123, and level 65 gives about 0.0404.
		dropChance *= Mathf.Pow(0.98f, (float)level);

		// The floor first applies at level 66, where the raw value is about 0.0395.
		if (dropChance < 0.04f)
		{
			dropChance = 0.04f;
		}

		// Requires MainManager.Instance to exist whenever this is called.
		var numberThieves = MainManager.Instance.CountThieves();

		// The thief bonus is applied after the floor, so two thieves at level 66 or higher give
		// 0.04 × 1.4 = 0.056.
		var thiefMultiplier = 1f + (numberThieves * 0.2f);

		dropChance *= thiefMultiplier;

		// No upper clamp is applied; the value is returned as a probability between 0 and 1 for
		// the chances these inputs produce.
		return dropChance;
	}

	/// <summary>
	/// Replaces the item list with the fixed catalogue of 86 entries; it is called once from Awake.
	/// </summary>
	void BuildDatabase()
	{
		// Each entry takes an id equal to its list position, a lowercase key string, a title, a
		// type label, an ability name, a class, a base cost and a stat dictionary. Five entries
		// also pass a second dictionary. Stats set to 0 never roll a bonus in CreateNewItem, and
		// titles must stay unique and match GetRandomItemForLevel.
		items = new List<Item>() 
		{
			new Item(0, "weapon_axe", "Battle Axe", "Axe (2H)", "Execute", "Warrior", 60, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 5},
					{"Speed", 2},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 125}
				}
			),
			new Item(1,"weapon_hammer", "Warhammer", "Hammer (2H)", "Shatter", "Warrior", 100, new Dictionary<string, int>
				{
					{"Stamina", 8},
					{"Wisdom", 4},
					{"Intelligence", 0},
					{"Strength", 6},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 100},
					{"AttackMin", 8},
					{"AttackMax", 12},
					{"AttackSpeed", 65}
				}
			),
			new Item(2, "bow_paladin", "Bow of Wrath", "Bow (2H)", "Arrowgance", "Archer", 100, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 20},
					{"AttackMin", 10},
					{"AttackMax", 15},
					{"AttackSpeed", 100},
					{"AttackMana", 80}
				}
			),
			new Item(3, "helmet_paladin", "Helmet of Wrath", "Helmet", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 4},
					{"Wisdom", 4},
					{"Intelligence", 4},
					{"Strength", 4},
					{"Dexterity", 4},
					{"Speed", 2},
					{"Weight", 60}
				}
			),
			new Item(4, "shoulders_paladin", "Shoulders of Wrath", "Shoulders", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 4},
					{"Wisdom", 4},
					{"Intelligence", 4},
					{"Strength", 4},
					{"Dexterity", 4},
					{"Speed", 2},
					{"Weight", 30}
				}
			),
			new Item(5, "helmet_copper", "Copper Helmet", "Helmet", "None", "All", 40, new Dictionary<string, int>
				{
					{"Stamina", 4},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 3},
					{"Dexterity", 3},
					{"Speed", 3},
					{"Weight", 50}
				}
			),
			new Item(6, "helmet_knight", "Knight Helmet", "Helmet", "None", "All", 70, new Dictionary<string, int>
				{
					{"Stamina", 7},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 4},
					{"Dexterity", 5},
					{"Speed", 2},
					{"Weight", 80}
				}
			),
			new Item(7, "helmet_knight_gold", "Golden Knight Helmet", "Helmet", "None", "All", 120, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 2},
					{"Intelligence", 0},
					{"Strength", 4},
					{"Dexterity", 5},
					{"Speed", 3},
					{"Weight", 100}
				}
			),
			new Item(8, "helmet_steel", "Steel Helmet", "Helmet", "None", "All", 80, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 80}
				}
			),
			new Item(9, "helmet_wizard", "Wizard Hat", "Helmet", "None", "All", 75, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 5},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 10}
				}
			),
			new Item(10, "shield_gold", "Golden Shield", "Shield", "None", "Knight", 80, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 80}
				}
			),
			new Item(11, "shield_paladin", "Bulwark", "Shield", "Shieldwall", "Knight", 100, new Dictionary<string, int>
				{
					{"Stamina", 20},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 10},
					{"Speed", 0},
					{"Weight", 150}
				}
			),
			new Item(12, "shoulders_copper", "Copper Shoulders", "Shoulders", "None", "All", 50, new Dictionary<string, int>
				{
					{"Stamina", 3},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 2},
					{"Dexterity", 2},
					{"Speed", 0},
					{"Weight", 20}
				}
			),
			new Item(13, "shoulders_knight", "Knight Shoulders", "Shoulders", "None", "All", 50, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 3},
					{"Dexterity", 2},
					{"Speed", 0},
					{"Weight", 20}
				}
			),
			new Item(14, "shoulders_steel_red", "Red Steel Shoulders", "Shoulders", "None", "All", 70, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 20}
				}
			),
			new Item(15, "shoulders_wizard", "Cloth Shoulders", "Shoulders", "None", "All", 40, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 3},
					{"Intelligence", 6},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 5}
				}
			),
			new Item(16, "staff_mage", "Wizard Staff", "Fire Staff (2H)", "Phoenix", "Mage", 80, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 3},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 30},
					{"AttackMin", 1},
					{"AttackMax", 2},
					{"AttackSpeed", 50},
					{"AttackMana", 120}
				}
			),
			new Item(17, "weapon_banner", "Banner of War", "Banner (2H)", "Inspire", "Supporter", 120, new Dictionary<string, int>
				{
					{"Stamina", 12},
					{"Wisdom", 5},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 5},
					{"Weight", 50},
					{"AttackMin", 1},
					{"AttackMax", 2},
					{"AttackSpeed", 30}
				}
			),
			new Item(18, "weapon_offhand_hammer", "Hammer of Wrath", "Hammer (1H)", "None", "Knight", 75, new Dictionary<string, int>
				{
					{"Stamina", 7},
					{"Wisdom", 5},
					{"Intelligence", 5},
					{"Strength", 2},
					{"Dexterity", 5},
					{"Speed", 2},
					{"Weight", 70},
					{"AttackMin", 3},
					{"AttackMax", 5},
					{"AttackSpeed", 100}
				}
			),
			new Item(19, "weapon_offhand_spear_gold", "Golden Spear", "Spear (1H)", "None", "Knight", 100, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 15},
					{"Speed", 5},
					{"Weight", 30},
					{"AttackMin", 4},
					{"AttackMax", 6},
					{"AttackSpeed", 100}
				}
			),
			new Item(20, "weapon_sword", "Warblade", "Sword (2H)", "None", "Warrior", 210, new Dictionary<string, int>
				{
					{"Stamina", 15},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 8},
					{"Dexterity", 5},
					{"Speed", 5},
					{"Weight", 30},
					{"AttackMin", 6},
					{"AttackMax", 12},
					{"AttackSpeed", 110}
				}
			),
			new Item(21, "bow_wood", "Wooden Bow", "Bow (2H)", "None", "Archer", 35, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 2},
					{"Speed", 1},
					{"Weight", 10},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 75}
				}
			),
			new Item(22, "helmet_leather", "Leather Helmet", "Helmet", "None", "All", 30, new Dictionary<string, int>
				{
					{"Stamina", 3},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 1},
					{"Dexterity", 2},
					{"Speed", 0},
					{"Weight", 30}
				}
			),
			new Item(23, "shield_wood", "Wooden Shield", "Shield", "None", "Knight", 35, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 30}
				}
			),
			new Item(24, "shoulders_leather", "Leather Shoulders", "Shoulders", "None", "All", 30, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 2},
					{"Dexterity", 2},
					{"Speed", 2},
					{"Weight", 10}
				}
			),
			new Item(25, "weapon_cleaver", "Cleaver", "Axe (2H)", "Execute", "Warrior", 120, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 2},
					{"Speed", 0},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 85}
				}
			),
			new Item(26, "weapon_offhand_spear", "Wooden Spear", "Spear (1H)", "None", "Knight", 30, new Dictionary<string, int>
				{
					{"Stamina", 3},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 3},
					{"Speed", 4},
					{"Weight", 10},
					{"AttackMin", 1},
					{"AttackMax", 3},
					{"AttackSpeed", 100}
				}
			),
			new Item(27, "weapon_dagger", "Assassins Blade", "Dagger (main-hand)", "Dancing Dagger", "Thief", 110, new Dictionary<string, int>
				{
					{"Stamina", 3},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 10},
					{"Speed", 3},
					{"Weight", 10},
					{"AttackMin", 5},
					{"AttackMax", 6},
					{"AttackSpeed", 200},
					{"AttackMana", 35}
				}
			),
			new Item(28, "helmet_assassin", "Assassins Mask", "Helmet", "None", "All", 110, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 2},
					{"Dexterity", 10},
					{"Speed", 5},
					{"Weight", 10}
				}
			),
			new Item(29, "shoulders_assassin", "Assassins Shoulders", "Shoulders", "None", "All", 110, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 2},
					{"Dexterity", 8},
					{"Speed", 4},
					{"Weight", 5}
				}
			),
			new Item(30, "staff_water", "Staff of Water", "Holy Staff (2H)", "Healing Rain", "Priest", 140, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 12},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 3},
					{"Weight", 60},
					{"AttackMin", 2},
					{"AttackMax", 3},
					{"AttackSpeed", 70}
				}
			),
			new Item(31, "staff_priest", "Divine Staff", "Holy Staff (2H)", "Stossgebet", "Priest", 120, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 6},
					{"Intelligence", 10},
					{"Strength", 4},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 80},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 60}
				}
			),
			new Item(32, "helmet_priest", "Divine Crown", "Helmet", "None", "All", 90, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 8},
					{"Intelligence", 3},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 30}
				}
			),
			new Item(33, "shoulders_priest", "Divine Shoulders", "Shoulders", "None", "All", 90, new Dictionary<string, int>
				{
					{"Stamina", 4},
					{"Wisdom", 5},
					{"Intelligence", 4},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 5},
					{"Weight", 5}
				}
			),
			new Item(34, "helmet_iron", "Recruit Helmet", "Helmet", "None", "All", 0, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 0}
				}
			),
			new Item(35, "weapon_offhand_spear_iron", "Recruit Spear", "Spear (1H)", "None", "Knight", 0, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 0},
					{"AttackMin", 1},
					{"AttackMax", 2},
					{"AttackSpeed", 100}
				}
			),
			new Item(36, "shield_blue_magic", "Bastion", "Shield", "Barrier", "Knight", 150, new Dictionary<string, int>
				{
					{"Stamina", 15},
					{"Wisdom", 5},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 5},
					{"Speed", 0},
					{"Weight", 100}
				}
			),
			new Item(37, "helmet_shaman", "Shamanic Mask", "Helmet", "None", "All", 120, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 5},
					{"Intelligence", 6},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 40}
				}
			),
			new Item(38, "helmet_war", "Helmet of War", "Helmet", "None", "All", 120, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 3},
					{"Dexterity", 10},
					{"Speed", 0},
					{"Weight", 140}
				}
			),
			new Item(39, "shoulders_shaman", "Shamanic Shoulders", "Shoulders", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 4},
					{"Intelligence", 3},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 10}
				}
			),
			new Item(40, "shoulders_war", "Shoulders of War", "Shoulders", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 2},
					{"Dexterity", 6},
					{"Speed", 2},
					{"Weight", 50}
				}
			),
			new Item(41, "weapon_offhand_pike", "Pike", "Spear (1H)", "None", "Knight", 100, new Dictionary<string, int>
				{
					{"Stamina", 3},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 2},
					{"Dexterity", 5},
					{"Speed", 2},
					{"Weight", 30},
					{"AttackMin", 3},
					{"AttackMax", 6},
					{"AttackSpeed", 100}
				}
			),
			new Item(42, "staff_shaman", "Shamanic Staff", "Holy Staff (2H)", "Stossgebet", "Priest", 110, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 6},
					{"Intelligence", 5},
					{"Strength", 2},
					{"Dexterity", 2},
					{"Speed", 1},
					{"Weight", 80},
					{"AttackMin", 3},
					{"AttackMax", 5},
					{"AttackSpeed", 40}
				}
			),
			new Item(43, "shield_reinforced", "Reinforced Shield", "Shield", "Shieldwall", "Knight", 120, new Dictionary<string, int>
				{
					{"Stamina", 15},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 10},
					{"Speed", 0},
					{"Weight", 100}
				}
			),
			new Item(44, "bow_dark", "Dark Bow", "Bow (2H)", "Arrowgance", "Archer", 100, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 20},
					{"AttackMin", 10},
					{"AttackMax", 15},
					{"AttackSpeed", 90},
					{"AttackMana", 80}
				}
			),
			new Item(45, "helmet_dark", "Dark Helmet", "Helmet", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 5},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 7},
					{"Speed", 2},
					{"Weight", 40}
				}
			),
			new Item(46, "shoulders_dark_quiver", "Dark Quiver", "Shoulders", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 2},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 10},
					{"Speed", 2},
					{"Weight", 10}
				}
			),
			new Item(47, "bow_sun_archer", "Bow of the Sun Archer", "Bow (2H)", "Piercing Arrow", "Archer", 180, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 5},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 12},
					{"Speed", 0},
					{"Weight", 20},
					{"AttackMin", 15},
					{"AttackMax", 20},
					{"AttackSpeed", 100},
					{"AttackMana", 90}
				}
			),
			new Item(48, "helmet_sun_archer", "Helmet of the Sun Archer", "Helmet", "None", "All", 150, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 7},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 8},
					{"Speed", 3},
					{"Weight", 40}
				}
			),
			new Item(49, "quiver_sun_archer", "Quiver of the Sun Archer", "Shoulders", "None", "Archer", 200, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 5},
					{"Intelligence", 5},
					{"Strength", 0},
					{"Dexterity", 8},
					{"Speed", 3},
					{"Weight", 10}
				},
				new Dictionary<string, int>
				{
					{"Fire Arrows", 1}
				}
			),
			new Item(50, "weapon_axe_dwarven", "Dwarven Dual Axe", "Axe (2H)", "Axe Throw", "Warrior", 160, new Dictionary<string, int>
				{
					{"Stamina", 12},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 8},
					{"Dexterity", 8},
					{"Speed", 3},
					{"Weight", 40},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 125},
					{"AttackMana", 50}
				}
			),
			new Item(51, "helmet_dwarven", "Dwarven Helmet", "Helmet", "None", "All", 150, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 8},
					{"Dexterity", 6},
					{"Speed", 3},
					{"Weight", 30}
				}
			),
			new Item(52, "shoulders_dwarven", "Dwarven Cloak", "Shoulders", "None", "All", 200, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 6},
					{"Dexterity", 6},
					{"Speed", 3},
					{"Weight", 20}
				}
			),
			new Item(53, "staff_thunder", "Electric Staff", "Thunder Staff (2H)", "Thunderstorm", "Mage", 120, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 5},
					{"Intelligence", 10},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 50},
					{"AttackMana", 120}
				}
			),
			new Item(54, "staff_thunder_2", "Staff of Thunder", "Thunder Staff (2H)", "Thunderstorm", "Mage", 160, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 6},
					{"Intelligence", 12},
					{"Strength", 0},
					{"Dexterity", 6},
					{"Speed", 2},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 60},
					{"AttackMana", 120}
				}
			),
			new Item(55, "staff_thunder_orc", "Orcish Staff of Thunder", "Thunder Staff (2H)", "Thunderstorm", "Mage", 160, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 5},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 6},
					{"Speed", 0},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 60},
					{"AttackMana", 120}
				}
			),
			new Item(56, "staff_fire", "Staff of Fire", "Fire Staff (2H)", "Phoenix", "Mage", 160, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 5},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 6},
					{"Speed", 0},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 60},
					{"AttackMana", 120}
				}
			),
			new Item(57, "staff_fire_orc", "Orcish Staff of Fire", "Fire Staff (2H)", "Phoenix", "Mage", 160, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 5},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 6},
					{"Speed", 0},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 60},
					{"AttackMana", 120}
				}
			),
			new Item(58, "helmet_black_mage", "Black Mage Hood", "Helmet", "None", "All", 120, new Dictionary<string, int>
				{
					{"Stamina", 0},
					{"Wisdom", 3},
					{"Intelligence", 7},
					{"Strength", 0},
					{"Dexterity", 2},
					{"Speed", 1},
					{"Weight", 40}
				}
			),
			new Item(59, "shoulders_black_mage", "Black Mage Shoulders", "Shoulders", "None", "All", 100, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 3},
					{"Intelligence", 5},
					{"Strength", 0},
					{"Dexterity", 2},
					{"Speed", 1},
					{"Weight", 20}
				}
			),
			new Item(60, "staff_benediction", "Benediction", "Holy Staff (2H)", "Last Prayer", "Priest", 200, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 5},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 1},
					{"Weight", 60},
					{"AttackMin", 10},
					{"AttackMax", 20},
					{"AttackSpeed", 50},
					{"AttackMana", 300}
				}
			),
			new Item(61, "weapon_dagger_white_death", "White Death", "Dagger (main-hand)", "Bloodseeker", "Thief", 250, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 35},
					{"AttackMin", 6},
					{"AttackMax", 8},
					{"AttackSpeed", 250},
					{"AttackMana", 40}
				}
			),
			new Item(62, "helmet_white_reaver", "White Reavers Hood", "Helmet", "None", "All", 200, new Dictionary<string, int>
				{
					{"Stamina", 8},
					{"Wisdom", 2},
					{"Intelligence", 0},
					{"Strength", 4},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 50}
				}
			),
			new Item(63, "shoulders_white_reaver", "White Reavers Cape", "Shoulders", "None", "All", 180, new Dictionary<string, int>
				{
					{"Stamina", 7},
					{"Wisdom", 2},
					{"Intelligence", 0},
					{"Strength", 4},
					{"Dexterity", 8},
					{"Speed", 4},
					{"Weight", 35}
				}
			),
			new Item(64, "weapon_hammer_rune", "Worldbreaker", "Hammer (2H)", "Shatter", "Warrior", 280, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 6},
					{"Intelligence", 0},
					{"Strength", 8},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 150},
					{"AttackMin", 10},
					{"AttackMax", 14},
					{"AttackSpeed", 65}
				}
			),
			new Item(65, "helmet_rune", "Titan Faceguard", "Helmet", "None", "All", 220, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 4},
					{"Intelligence", 0},
					{"Strength", 6},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 130}
				}
			),
			new Item(66, "shoulders_rune", "Titan Shoulderguards", "Shoulders", "None", "All", 200, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 4},
					{"Intelligence", 0},
					{"Strength", 6},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 60}
				}
			),
			new Item(67, "staff_frostsinger", "Frostsinger", "Ice Staff (2H)", "Avalanche", "Mage", 160, new Dictionary<string, int>
				{
					{"Stamina", 2},
					{"Wisdom", 5},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 60},
					{"AttackMana", 150}
				}
			),
			new Item(68, "banner_orc", "Banner of Death", "Banner (2H)", "Inspire", "Supporter", 120, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 5},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 5},
					{"Weight", 50},
					{"AttackMin", 1},
					{"AttackMax", 2},
					{"AttackSpeed", 30}
				}
			),
			new Item(69, "hammer_orc", "Orchammer", "Hammer (2H)", "Shatter", "Warrior", 100, new Dictionary<string, int>
				{
					{"Stamina", 16},
					{"Wisdom", 4},
					{"Intelligence", 0},
					{"Strength", 6},
					{"Dexterity", 0},
					{"Speed", 0},
					{"Weight", 100},
					{"AttackMin", 8},
					{"AttackMax", 12},
					{"AttackSpeed", 65}
				}
			),
			new Item(70, "weapon_dagger_elite", "Elite Dagger", "Dagger (main-hand)", "Bloodseeker", "Thief", 250, new Dictionary<string, int>
				{
					{"Stamina", 20},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 35},
					{"AttackMin", 6},
					{"AttackMax", 8},
					{"AttackSpeed", 250},
					{"AttackMana", 40}
				}
			),
			new Item(71, "helmet_elite", "Elite Helmet", "Helmet", "None", "All", 200, new Dictionary<string, int>
				{
					{"Stamina", 50},
					{"Wisdom", 2},
					{"Intelligence", 0},
					{"Strength", 4},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 50}
				}
			),
			new Item(72, "shoulders_elite", "Elite Shoulders", "Shoulders", "None", "All", 180, new Dictionary<string, int>
				{
					{"Stamina", 30},
					{"Wisdom", 2},
					{"Intelligence", 0},
					{"Strength", 4},
					{"Dexterity", 8},
					{"Speed", 4},
					{"Weight", 35}
				}
			),
			new Item(73, "helmet_djinn", "Djinn Headcover", "Helmet", "None", "All", 280, new Dictionary<string, int>
				{
					{"Stamina", 8},
					{"Wisdom", 0},
					{"Intelligence", 9},
					{"Strength", 0},
					{"Dexterity", 8},
					{"Speed", 5},
					{"Weight", 10}
				}
			),
			new Item(74, "staff_djinn", "Djinn Staff", "Holy Staff (2H)", "Guardian", "Priest", 320, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 12},
					{"Strength", 0},
					{"Dexterity", 10},
					{"Speed", 5},
					{"Weight", 100},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 80}
				}
			),
			new Item(75, "shoulders_djinn", "Djinn Shoulderwraps", "Shoulders", "None", "All", 240, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 8},
					{"Strength", 0},
					{"Dexterity", 6},
					{"Speed", 4},
					{"Weight", 15}
				}
			),
			new Item(76, "staff_serpent", "Serpent Staff", "Ember Staff (2H)", "Pyromaniac", "Mage", 200, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 9},
					{"Strength", 0},
					{"Dexterity", 6},
					{"Speed", 2},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 75},
					{"AttackMana", 80}
				}
			),
			new Item(77, "staff_dragon", "Dragon Staff", "Fire Staff (2H)", "Avatar of Fire", "Mage", 300, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 5},
					{"Intelligence", 10},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 4},
					{"Weight", 50},
					{"AttackMin", 4},
					{"AttackMax", 8},
					{"AttackSpeed", 50},
					{"AttackMana", 200}
				}
			),
			new Item(78, "quiver_blight", "Quiver of Blight", "Shoulders", "None", "Archer", 200, new Dictionary<string, int>
				{
					{"Stamina", 5},
					{"Wisdom", 3},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 12},
					{"Speed", 5},
					{"Weight", 10}
				}, new Dictionary<string, int>
				{
					{"Poison Arrows", 1}
				}
			),
			new Item(79, "shoulders_golden", "Golden Pauldrons", "Shoulders", "None", "Knight", 220, new Dictionary<string, int>()
				{
					{"Stamina", 10},
					{"Wisdom", 5},
					{"Intelligence", 0},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 2},
					{"Weight", 80}
				}
			),
			new Item(80, "bow_moonlight", "Moonlight Bow", "Bow (2H)", "Staggering Shot", "Archer", 180, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 10},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 6},
					{"Weight", 20},
					{"AttackMin", 20},
					{"AttackMax", 25},
					{"AttackSpeed", 125},
					{"AttackMana", 25}
				}
			),
			new Item(81, "helmet_moonlight", "Moonlight Hood", "Helmet", "None", "All", 150, new Dictionary<string, int>
				{
					{"Stamina", 8},
					{"Wisdom", 0},
					{"Intelligence", 12},
					{"Strength", 0},
					{"Dexterity", 0},
					{"Speed", 6},
					{"Weight", 50}
				}
			),
			new Item(82, "quiver_moonlight", "Moonlight Quiver", "Shoulders", "None", "Archer", 200, new Dictionary<string, int>
				{
					{"Stamina", 6},
					{"Wisdom", 0},
					{"Intelligence", 6},
					{"Strength", 0},
					{"Dexterity", 6},
                    {"Speed", 6},
					{"Weight", 10}
				},
				new Dictionary<string, int>
				{
					{"Ice Arrows", 1}
				}
			),
			new Item(83, "weapon_offhand_dagger", "Assassins Razor", "Dagger (off-hand)", "None", "Thief", 110, new Dictionary<string, int>
				{
					{"Stamina", 3},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 10},
					{"Speed", 3},
					{"Weight", 10},
					{"AttackMin", 5},
					{"AttackMax", 6},
					{"AttackSpeed", 200},
					{"AttackMana", 35}
				},
				new Dictionary<string, int>
				{
					{"Poison Blade", 1}
				}
			),
			new Item(84, "weapon_offhand_dagger_white_death", "White Demise", "Dagger (off-hand)", "None", "Thief", 250, new Dictionary<string, int>
				{
					{"Stamina", 10},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 35},
					{"AttackMin", 6},
					{"AttackMax", 8},
					{"AttackSpeed", 250}


				},
				new Dictionary<string, int>
				{
					{"Bleeding Blade", 1}
				}
			),
			new Item(85, "weapon_offhand_dagger_elite", "Elite Dirk", "Dagger (off-hand)", "None", "Thief", 250, new Dictionary<string, int>
				{
					{"Stamina", 20},
					{"Wisdom", 0},
					{"Intelligence", 0},
					{"Strength", 5},
					{"Dexterity", 10},
					{"Speed", 4},
					{"Weight", 35},
					{"AttackMin", 6},
					{"AttackMax", 8},
					{"AttackSpeed", 250}
				}
			),
		};
	}
}
