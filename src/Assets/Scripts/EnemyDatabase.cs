/*
 * Holds the orc templates and turns them into level-scaled dwarfs for battles. BuildDatabase fills
 * the list in Start, giving each orc item bases from ItemDatabase. The GetXForLevel methods pick a
 * template by name, build a new dwarf from it and scale its stats and bounty. GetNumUniqueEnemies
 * and GetMaxSquadNum size a battle with random rolls, and RollStats gives speed and weight apart
 * from the scaling.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDatabase : MonoBehaviour
{
	/// <summary>
	/// Empty until Start runs, so a lookup before then finds no template.
	/// </summary>
	private List<Dwarf> orcs = new List<Dwarf>();

	public static EnemyDatabase Instance;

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

	void Start()
	{
		// built in Start: the orcs carry items of ItemDatabase, which must have awoken first
		BuildDatabase ();
	}

	/// <summary>
	/// Each threshold adds kinds from the next level on: level 3 unlocks the Buckler Orc, level 6
	/// the Hammer and Pike Orcs, and from level 31 all 12 kinds can appear; the Elite Orc is never
	/// in this pool.
	/// </summary>
	public Dwarf GetRandomOrcForLevel(int level)
	{
		var orcNames = new List<string>();

		orcNames.Add("Spear Orc");
		orcNames.Add("Archer Orc");
		orcNames.Add("Cleaver Orc");

		if (level > 2)
		{
			orcNames.Add("Buckler Orc");
		}

		if (level > 5)
		{
			orcNames.Add("Hammer Orc");
			orcNames.Add("Pike Orc");
		}

		if (level > 10)
		{
			orcNames.Add("Banner Orc");
			orcNames.Add("Shaman Orc");
		}

		if (level > 15)
		{
			orcNames.Add("Dark Archer Orc");
		}

		if (level > 20)
		{
			orcNames.Add("War Orc");
		}

		if (level > 30)
		{
			orcNames.Add("Thunder Shaman Orc");
			orcNames.Add("Black Mage Orc");
		}

		// The integer Random.Range excludes its maximum, so each unlocked kind is equally likely.
		var roll = Random.Range(0, orcNames.Count);
		return GetOrcForLevel(orcNames[roll], level);
	}

	public Dwarf GetEliteOrcForLevel(int level)
	{
		return GetOrcForLevel("Elite Orc", level);
	}

	// the shamans whose staves (Thunderstorm, Phoenix) drop in battle
	public Dwarf GetShamanOrcForLevel(int level)
	{
		// Both shamans are equally likely.
		if (Random.Range(0, 2) == 0)
		{
			return GetOrcForLevel("Thunder Shaman Orc", level);
		}
		return GetOrcForLevel("Black Mage Orc", level);
	}

	// stats are half the base at level 1 and grow by a twentieth of it per level, the bounty by a tenth
	private Dwarf GetOrcForLevel(string orcName, int level)
	{
		// A new dwarf is built from the template, so the template keeps its base values.
		var orc = new Dwarf(orcs.Find(template => template.name == orcName));

		// The keys are copied into a list first because the loop writes to the dictionary.
		foreach (string key in new List<string>(orc.stats.Keys))
		{
			if (key == "Speed" || key == "Weight") continue; // rolled for each orc

			// Example: Stamina 20 gives 20 * 10 / 20 = 10 at level 1 and 20 * 20 / 20 = 20 at
			// level 11.
			orc.stats[key] = orc.stats[key] * (level + 9) / 20;
		}
		// Example: a bounty of 10 becomes 11 at level 2 and 20 at level 11.
		orc.bounty += orc.bounty * (level - 1) / 10;

		return orc;
	}

	public void RollStats(Dictionary<string, int> stats)
	{
		// The top of each range is excluded: speed 5 to 14, weight 100 to 249.
		stats["Speed"] = Random.Range(5, 15);
		stats["Weight"] = Random.Range(100, 250);
	}

	// elite battles show the elite and the shaman and at most one more kind; the first battles hold one kind, then two
	public int GetNumUniqueEnemies(int level, int eliteLevel)
	{
		if (eliteLevel > 0)
		{
			// Two or three kinds.
			return Random.Range(2, 4);
		}
		// Level 1 gives exactly 1 kind, level 2 gives 1 or 2, level 3 and up 1 to 3.
		return Random.Range(1, Mathf.Min(3, level) + 1);
	}

	/// <summary>
	/// Example: level 1 gives 1 + 0 + 0 = 1; level 25 gives 1 + 2 plus 0 or 1, so 3 or 4; from
	/// level 50 on the result is always the cap of 6.
	/// </summary>
	public int GetMaxSquadNum(int level, int eliteLevel, int orcId)
	{
		// The Elite Orc always comes alone.
		if (orcId == orcs.Find(template => template.name == "Elite Orc").id)
		{
			return 1;
		}
		// one of each kind at level 1, so that three fresh recruits can win their first battle
		return Mathf.Min(6, 1 + level / 10 + Random.Range(0, Mathf.Min(2, level)));
	}

	/// <summary>
	/// Speed and Weight start at 10 and 150; GetOrcForLevel leaves them unscaled.
	/// </summary>
	private Dictionary<string, int> CreateStats(int stamina, int wisdom, int intelligence, int strength, int dexterity)
	{
		return new Dictionary<string, int>
		{
			{"Stamina", stamina},
			{"Wisdom", wisdom},
			{"Intelligence", intelligence},
			{"Strength", strength},
			{"Dexterity", dexterity},
			{"Speed", 10},
			{"Weight", 150}
		};
	}

	private Dwarf CreateOrc(int id, int faceId, string name, int bounty, Dictionary<string, int> stats, params string[] itemNames)
	{
		var orc = new Dwarf(id, faceId, name, stats);
		orc.race = Dwarf.Race.Orc;
		orc.bounty = bounty;
		foreach (string itemName in itemNames)
		{
			orc.GiveItem(ItemDatabase.Instance.GetItemBase(itemName));
		}
		return orc;
	}

	void BuildDatabase()
	{
		// Each id equals the orc's position in the list; the names must match those of the
		// lookups, and GetMaxSquadNum finds the Elite Orc by its name.
		orcs = new List<Dwarf>()
		{
			CreateOrc(0, 1, "Spear Orc", 10, CreateStats(20, 0, 0, 5, 5), "Wooden Spear", "Wooden Shield", "Leather Helmet"),
			CreateOrc(1, 2, "Archer Orc", 10, CreateStats(15, 0, 0, 3, 8), "Wooden Bow", "Leather Helmet"),
			CreateOrc(2, 3, "Cleaver Orc", 12, CreateStats(20, 0, 0, 8, 3), "Cleaver", "Leather Helmet", "Leather Shoulders"),
			CreateOrc(3, 1, "Buckler Orc", 15, CreateStats(25, 0, 0, 5, 5), "Wooden Spear", "Reinforced Shield", "Leather Helmet"),
			CreateOrc(4, 3, "Hammer Orc", 15, CreateStats(25, 0, 0, 8, 2), "Orchammer", "Leather Helmet", "Leather Shoulders"),
			CreateOrc(5, 2, "Pike Orc", 15, CreateStats(20, 0, 0, 6, 6), "Pike", "Wooden Shield", "Leather Helmet", "Leather Shoulders"),
			CreateOrc(6, 1, "Banner Orc", 15, CreateStats(20, 8, 0, 3, 3), "Banner of Death", "Leather Helmet"),
			CreateOrc(7, 2, "Shaman Orc", 20, CreateStats(15, 8, 5, 2, 2), "Shamanic Staff", "Shamanic Mask", "Shamanic Shoulders"),
			CreateOrc(8, 3, "Dark Archer Orc", 20, CreateStats(15, 2, 0, 3, 10), "Dark Bow", "Dark Helmet", "Dark Quiver"),
			CreateOrc(9, 1, "War Orc", 25, CreateStats(30, 0, 0, 6, 6), "Pike", "Reinforced Shield", "Helmet of War", "Shoulders of War"),
			CreateOrc(10, 2, "Thunder Shaman Orc", 30, CreateStats(15, 5, 10, 0, 3), "Orcish Staff of Thunder", "Shamanic Mask", "Shamanic Shoulders"),
			CreateOrc(11, 3, "Black Mage Orc", 30, CreateStats(15, 5, 10, 0, 3), "Orcish Staff of Fire", "Black Mage Hood", "Black Mage Shoulders"),
			CreateOrc(12, 4, "Elite Orc", 150, CreateStats(20, 0, 0, 5, 5), "Elite Dagger", "Elite Dirk", "Elite Helmet", "Elite Shoulders"),
		};
	}
}
