/*
 * Manages one side of a battle, player or enemy according to IsPlayer. It registers members as
 * they spawn, picks allies for team-wide abilities and detects when the whole team has died. Start
 * registers with BattleManager. SignalNewMember counts arrivals and marks the team ready once the
 * count matches the roster size in MainManager. SignalDeath lowers that same count, credits kills
 * and bounty, and at zero sets a timer after which Update reports the battle over. The Find
 * methods scan teamMembersCombat by health, position, debuffs or items.
 */
using System.Collections.Generic;
using UnityEngine;


public class TeamManager : MonoBehaviour
{
	public List<DwarfCombat> teamMembersCombat = new List<DwarfCombat>();
	public CameraRunner cameraRunner;
	/// <summary>
	/// Only the enemy-side manager adds to this, summing each fallen member's bounty in
	/// SignalDeath.
	/// </summary>
	public int totalBounty = 0;
	public bool allMembersReady = false;
	public bool IsPlayer = true;
	/// <summary>
	/// Raised in SignalNewMember and lowered in SignalDeath, so after setup it counts living
	/// members.
	/// </summary>
	private int _numMembers = 0;
	/// <summary>
	/// This is used both as the wait before BattleOver and as the duration of the audio fade.
	/// </summary>
	private float _gameoverDelay = 4.0f;
	private float _gameoverTime;
	private bool _battleOver = false;

  // Start is called before the first frame update
  void Start()
  {
		totalBounty = 0;
		allMembersReady = false;
		BattleManager.Instance.SetManager(this, IsPlayer);
	}

  // Update is called once per frame
  void Update()
  {
		// _gameoverTime is set in SignalDeath when the last member dies, so this waits out the
		// four-second delay before reporting.
		if (_battleOver && Time.time > _gameoverTime)
		{
			BattleManager.Instance.BattleOver(IsPlayer);
		}
  }

	public void PrintStats()
	{
		Debug.Log("Game Stats:");
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			Debug.Log(stats.dwarfName + " (" + stats.id + " " + stats.ultimate + "):");
			Debug.Log("Kills: " + stats.killCount);
			Debug.Log("Total damage dealt: " + stats.totalDmgDealt);
			Debug.Log("Total damage received: " + stats.totalDmgReceived);
			Debug.Log("Total heal done: " + stats.totalHealDone);
		}
	}

	/// <summary>
	/// Results are keyed by dwarf id, with float totals truncated to int. The item-use keys appear
	/// only when that item was used.
	/// </summary>
	public Dictionary<int, Dictionary<string, int>> GetBattleStats()
	{
		Dictionary<int, Dictionary<string, int>> battleStatsDict = new Dictionary<int, Dictionary<string, int>>();
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			battleStatsDict[stats.id] = new Dictionary<string, int>
			{
				{ "kills", stats.killCount },
				{ "damageDealt", (int)stats.totalDmgDealt },
				{ "damageReceived", (int)stats.totalDmgReceived },
				{ "healDone", (int)stats.totalHealDone }
			};

			if (stats.specialItemsUsed.Contains("Bock Beer"))
			{
				battleStatsDict[stats.id].Add("bockBeerUsed", 1);
			}

			if (stats.specialItemsUsed.Contains("Warding Amulet"))
			{
				battleStatsDict[stats.id].Add("wardingAmuletUsed", 1);
			}
		}

		return battleStatsDict;
	}

	// ----- COMBAT ------ //
	public void SignalNewMember(DwarfCombat dwarfCombat)
	{
		this._numMembers += 1;
		this.teamMembersCombat.Add(dwarfCombat);

		// Readiness is reached only when the count exactly equals the roster size. The player team
		// also refreshes the camera targets at that point.
		if (this.IsPlayer && this._numMembers == MainManager.Instance.playerDwarfs.Count)
		{
			this.cameraRunner.UpdateObjectsOfInterest();
			this.allMembersReady = true;
		}

		if (!this.IsPlayer && this._numMembers == MainManager.Instance.enemyOrcs.Count)
		{
			this.allMembersReady = true;
		}

	}

	public void HealingRain(DwarfCombat healerDwarf)
	{
		// Find lowest health dwarf that is burning first
		DwarfCombat lowestHealthDwarf = FindLowestHealthAlly(true);
		if (lowestHealthDwarf == null)
		{
			// If no dwarf is burning, find lowest health dwarf
			lowestHealthDwarf = FindLowestHealthAlly(false);
		}
		lowestHealthDwarf.HealingRain(healerDwarf);

        // Find one more target to heal
        DwarfCombat secondLowestHealthDwarf = FindLowestHealthAlly(true);
		if (secondLowestHealthDwarf == null)
		{
			secondLowestHealthDwarf = FindSecondLowestHealthAlly(lowestHealthDwarf);
		}

		if (secondLowestHealthDwarf != null)
		{
			secondLowestHealthDwarf.HealingRain(healerDwarf);
		}
	}

	public void Stossgebet(DwarfCombat healerDwarf)
	{
		DwarfCombat lowestHealthDwarf = FindLowestHealthAlly(false);
		DwarfStats stats = healerDwarf.dwarfStats;
		// The rescue announcement is shown only for the player team and only when the target is
		// below 20% health. The number shown is its health read before Stossgebet runs.
		if (this.IsPlayer && lowestHealthDwarf.dwarfStats.getHealthPerc() < 0.2f)
		{
			int healAmount = (int)lowestHealthDwarf.dwarfStats.getCurrentHealth();
			BattleManager.Instance.DisplayAnnouncement(stats.dwarfName + " saved " + lowestHealthDwarf.dwarfStats.dwarfName + " from certain death! (" + healAmount + ")", Color.green, 0);
		}
		lowestHealthDwarf.Stossgebet(healerDwarf);
	}

	public void SignalLowHealth(DwarfCombat lowHealthDwarf)
	{
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			// Only living members whose ultimate is Last Prayer are tried, in list order.
			if (!member.dwarfStats.isDead && member.dwarfStats.ultimate == "Last Prayer")
			{
				bool success = member.LastPrayer();
				if (success)
				{
					// The heal equals the full missing health, so the target returns to maximum.
					float healAmount = lowHealthDwarf.dwarfStats.getMaxHealth() - lowHealthDwarf.dwarfStats.getCurrentHealth();
					lowHealthDwarf.statusHandler.RemoveAllDebuffs();
					lowHealthDwarf.ReceiveHealing(healAmount, true, member);
					lowHealthDwarf.Flash(Color.green);
					Vector2 spawnLocation = lowHealthDwarf.transform.position;
					GameObject specialEffect = Instantiate(Resources.Load("Prefabs/SpecialEffect") as GameObject, spawnLocation, Quaternion.identity);
					SpecialEffectBehavior behavior = specialEffect.GetComponent<SpecialEffectBehavior>();
					// Parenting the effect makes it follow the saved dwarf.
					behavior.transform.parent = lowHealthDwarf.transform;
					behavior.specialEffectName = "last_prayer";
					behavior.fadeTime = 1.2f;
					if (!this.IsPlayer)
					{
						behavior.GetComponent<SpriteRenderer>().flipX = true;
					}
					BattleManager.Instance.DisplayAnnouncement("Last Prayer saved " + lowHealthDwarf.dwarfStats.dwarfName, Color.green, 0);
					// Returning after the first success means one low-health signal triggers at
					// most one Last Prayer.
					return;
				}
			}
		}
	}

	// Find the frontline dwarf
	public DwarfCombat FindFrontline(bool grounded = false)
	{
		DwarfCombat frontlineDwarf = null;
		// The sentinel starts at -100000 for the player, who advance toward higher x, and at
		// +100000 for the enemy, who advance toward lower x. The frontline is the living member
		// furthest in that direction, or null if none qualifies.
		float combatZone = 100000;
		if (this.IsPlayer)
		{
			combatZone *= -1.0f;
		}
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			if (!member.dwarfStats.isDead)
			{
				if (this.IsPlayer)
				{
					if ((!grounded || member.IsGrounded()) && member.transform.position.x > combatZone)
					{
						combatZone = member.transform.position.x;
						frontlineDwarf = member;
					}
				}
				else if (!grounded || member.IsGrounded())
				{
					if (member.transform.position.x < combatZone)
					{
						combatZone = member.transform.position.x;
						frontlineDwarf = member;
					}
				}
			}
		}
		return frontlineDwarf;
	}

	public DwarfCombat FindLowestHealthAlly(bool burn, bool ranged = false)
	{
		// Health fractions never exceed 1, so 1.01 lets the first eligible member win. The strict
		// comparison keeps the earliest member on ties.
		float minHealth = 1.01f;
		DwarfCombat lowestHealthAlly = null;
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			bool isBurning = member.statusHandler.HasDebuff(StatusHandler.Debuff.Burning);
			// With burn set, only burning members count; with ranged set, only ranged ones. Null
			// means nobody matched.
			if (!stats.isDead && (!burn || isBurning))
			{
				if (!ranged || member.IsRanged())
				{
					if (stats.getHealthPerc() < minHealth)
					{
						minHealth = stats.getHealthPerc();
						lowestHealthAlly = member;
					}
				}
			}
		}
		return lowestHealthAlly;
	}

	public List<DwarfCombat> FindAlliesWithDebuff(StatusHandler.Debuff debuff)
	{
		List<DwarfCombat> alliesWithDebuff = new List<DwarfCombat>();
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			if (member.statusHandler.HasDebuff(debuff))
			{
				alliesWithDebuff.Add(member);
			}
		}

		return alliesWithDebuff;
	}

	public DwarfCombat FindLowestMaxHealthAlly(bool shielded = false)
	{
		// This compares maximum health rather than current health. With shielded set, members that
		// already have a Shield buff are skipped.
		float minMaxHealth = 100000f;
		DwarfCombat lowestHealthAlly = null;
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			bool isShielded = member.statusHandler.HasBuff(StatusHandler.Buff.Shield);
			if (!stats.isDead)
			{
				if (!shielded || !isShielded) // if shielded == true and ally is shielded, skip
				{
					if (stats.getMaxHealth() < minMaxHealth)
					{
						minMaxHealth = stats.getMaxHealth();
						lowestHealthAlly = member;
					}
				}
			}
		}
		return lowestHealthAlly;
	}

	public DwarfCombat FindThunderTarget()
	{
		float minHealth = 1.01f;
		DwarfCombat lowestHealthAlly = null;
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			// Living holders of Lightning Rod come first, lowest health fraction among them.
			// Otherwise the lowest-health ranged ally is chosen, and then the lowest-health ally
			// of any kind.
			if (!stats.isDead && member.dwarfStats.specialItems.Contains("Lightning Rod") && stats.getHealthPerc() < minHealth)
			{
				minHealth = stats.getHealthPerc();
				lowestHealthAlly = member;
			}
		}

        // return lightning rod dwarf if found
		if (lowestHealthAlly != null) {
			return lowestHealthAlly;
		}

        // return the lowest health ranged dwarf
        lowestHealthAlly = FindLowestHealthAlly(false, true);
		if (lowestHealthAlly == null)
		{
			// if no ranged dwarfs alive, return lowest health dwarf
			lowestHealthAlly = FindLowestHealthAlly(false, false);
		}

		return lowestHealthAlly;
	}

	public DwarfCombat FindSecondLowestHealthAlly(DwarfCombat lowestAlly)
	{
		float minHealth = 1.01f;
		DwarfCombat secondLowestHealthAlly = null;
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			// The excluded ally is matched by reference, so the result is the lowest-health living
			// member other than that one.
			if (member != lowestAlly)
			{
				DwarfStats stats = member.dwarfStats;
				if (!stats.isDead)
				{
					if (stats.getHealthPerc() < minHealth)
					{
						minHealth = stats.getHealthPerc();
						secondLowestHealthAlly = member;
					}
				}
			}
		}
		return secondLowestHealthAlly;
	}

	public DwarfCombat FindThunderstormTarget(DwarfCombat caster, bool ranged = false, bool lightningRod = false)
	{
		List<int> possibilities = new List<int>();
		List<int> lightningRodsAlive = new List<int>();
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			if (lightningRod && !stats.isDead && member.dwarfStats.specialItems.Contains("Lightning Rod"))
			{
				lightningRodsAlive.Add(stats.id);
			}
			if (!stats.isDead)
			{
				if (!ranged || member.IsRanged())
				{
					// Candidates must be within 3.5 units of the caster along x. If lightningRod
					// is set and any rod holder is alive, the pool is replaced by the rod holders
					// regardless of distance or range.
					if (Mathf.Abs(member.transform.position.x - caster.transform.position.x) <= 3.5f)
					{
						possibilities.Add(stats.id);
					}
				}
			}
		}

		if (lightningRod && lightningRodsAlive.Count > 0) {
			possibilities = lightningRodsAlive;
		}

		if (possibilities.Count == 0)
		{
			return null;
		}

		// The pick is by id and then resolved back to the member, so ids are expected to be unique
		// within the team.
		int randNum = UnityEngine.Random.Range(0, possibilities.Count);
		int randID = possibilities[randNum];
		return teamMembersCombat.Find(delegate(DwarfCombat member) { return member.dwarfStats.id == randID; });

	}

	public DwarfCombat FindEmberTarget(DwarfCombat caster)
	{
		List<int> possibilities = new List<int>();
		List<int> notBurning = new List<int>();
		foreach (DwarfCombat member in this.teamMembersCombat)
		{
			DwarfStats stats = member.dwarfStats;
			if (!stats.isDead)
			{
				// Only living members within 3 units along x qualify. Those not already burning
				// are preferred when any exist.
				if (Mathf.Abs(member.transform.position.x - caster.transform.position.x) <= 3f)
				{
					possibilities.Add(stats.id);
					if (!member.statusHandler.HasDebuff(StatusHandler.Debuff.Burning))
					{
						notBurning.Add(stats.id);
					}
				}
			}
		}

		if (possibilities.Count == 0)
		{
			return null;
		}

		if (notBurning.Count > 0) {
			possibilities = notBurning;
		}

		int randNum = UnityEngine.Random.Range(0, possibilities.Count);
		int randID = possibilities[randNum];
		return teamMembersCombat.Find(delegate (DwarfCombat member) { return member.dwarfStats.id == randID; });

	}

	public void SignalDeath(DwarfStats defender, DwarfStats attacker)
	{
		this._numMembers -= 1;
		// The kill is credited to the attacker's stats before any announcement that reads
		// killCount.
		attacker.killCount += 1;
		//Death track
		if (this.IsPlayer)
		{
			MainManager.Instance.SetPlayerDwarfHasFallen(defender.id);
			int randomNum = UnityEngine.Random.Range(0, DwarfDatabase.DwarfHasFallenMessages.Count);
			BattleManager.Instance.DisplayAnnouncement(string.Format(DwarfDatabase.DwarfHasFallenMessages[randomNum], defender.dwarfName), Color.red, 10);
		}
		else
		{
			totalBounty += defender.bounty;

			// The killing-spree message is shown from the third kill on, with the attacker's name
			// and kill count as its format arguments.
			if (attacker.killCount >= 3)
			{

				int randomNum = UnityEngine.Random.Range(0, DwarfDatabase.KillingSpreeMessages.Count);
				BattleManager.Instance.DisplayAnnouncement(string.Format(DwarfDatabase.KillingSpreeMessages[randomNum], attacker.dwarfName, attacker.killCount), Color.white, 0);
			}
		}

		// When the count reaches zero, the end timer starts. Only the enemy manager calls Victory,
		// and both sides fade the audio to silence over the same delay.
		if (this._numMembers == 0)
		{
			this._gameoverTime = Time.time + this._gameoverDelay;
			this._battleOver = true;
			if (!this.IsPlayer)
			{
				BattleManager.Instance.Victory();
			}
			SoundManager.Instance.FadeAudio(_gameoverDelay, 0.0f);
		}
	}
}
