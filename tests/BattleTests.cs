/*
 * The battle is played through a Play session: menu and camp clicks, a camp battle option, then
 * "To War", after which time is advanced with waits and the printed text, MainManager and the live
 * fighters are read. ToWar starts a new session each call, and its prepare callback runs between
 * choosing the battle and marching, so gear, orcs and PlayerPrefs set there are what the battle
 * builds from. Fight advances one second at a time until the results scene (4) loads, collecting
 * drops and falls along the way. Standoff and Blow let the rules tests deal single hits by hand,
 * with the orc placed far away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using DamageType = DamageAndEffectContainer.DamageType;
using Debuff = StatusHandler.Debuff;
using Object = UnityEngine.Object;

// The battle (scene 1) played from the start, the display settings, the rarity preview (scene 5), and the rules
// the fight rests on, through the fighters of a built battle.
public class BattleTests
{
    /// <summary>
    /// Replaced by every ToWar call and by the preview test, so Fight and any later Run act on the
    /// most recently started session.
    /// </summary>
    private Play play;

    // From the start: a new clan, a battle chosen at the camp, then `prepare` (gear, orcs, settings) and "To War".
    private string ToWar(Action<MainManager> prepare)
    {
        play = new Play();
        play.Run("click Glory", "wait 1");
        ButtonCreator battle;
        // The loop has no limit: it rerolls until some option carries eventNumber 0, the battle
        // event.
        while ((battle = Object.FindObjectsOfType<ButtonCreator>().FirstOrDefault(option => option.eventNumber == 0)) == null)
        {
            play.Run("click RerollButton");
        }
        // The short wait lets the click's scene change finish before prepare reads MainManager.
        play.Run("click " + battle.name, "wait 0.1");
        // Runs after the chosen option has already filled enemyOrcs, so an assignment here
        // replaces those orcs for the battle that follows.
        prepare(MainManager.Instance);
        // The returned text is what the battle printed while it was built, such as the opening
        // announcement checked in the won-battle test.
        return play.Run("click ToWar", "wait 0.5");
    }

    // Orcs of these kinds as the camp's battle option makes them: stats rolled, ids and positions in order.
    private static List<Dwarf> Orcs(int level, params string[] kinds)
    {
        List<Dwarf> orcs = new List<Dwarf>();
        foreach (string kind in kinds)
        {
            Dwarf orc;
            // Draws random orcs of the level until one has the wanted name, so each kind must be
            // one that level can produce.
            do orc = EnemyDatabase.Instance.GetRandomOrcForLevel(level); while (orc.name != kind);
            EnemyDatabase.Instance.RollStats(orc.stats);
            // Id and position both take the list index (the third orc gets 2), which is the 0..n-1
            // order the camp's own battle option gives.
            orc.id = orc.position = orcs.Count;
            orcs.Add(orc);
        }
        return orcs;
    }

    private static void Give(int dwarf, string item)
    {
        MainManager.Instance.playerDwarfs[dwarf].GiveItem(new Item(ItemDatabase.Instance.GetItemBase(item)));
    }

    // Lets the battle run until the results open, noting the loot dropped on the field and the dwarves that fell.
    private string Fight(List<Item> dropped, List<int> fallen)
    {
        StringBuilder printed = new StringBuilder();
        // At most 300 one-second waits; the loop stops as soon as the results scene is loaded.
        for (int second = 0; second < 300 && !SceneManager.GetSceneByBuildIndex(4).isLoaded; second++)
        {
            // Except keeps each drop only once, even though the same ItemDropBehaviour can still
            // be present in several consecutive seconds.
            dropped.AddRange(Object.FindObjectsOfType<ItemDropBehaviour>().Select(drop => drop.item).Except(dropped));
            fallen.AddRange(Object.FindObjectsOfType<DwarfCombat>().Where(f => f.isPlayer && f.dwarfStats.isDead).Select(f => f.dwarfStats.id).Except(fallen));
            printed.Append(play.Run("wait 1"));
        }
        Assert.True(SceneManager.GetSceneByBuildIndex(4).isLoaded);
        // The battle must also have run without any script throwing.
        Assert.Equal(0, Engine.Exceptions);
        return printed.ToString();
    }

    [Fact]
    public void AWonBattleHandsBountyExperienceStatisticsAndLootToMainManager()
    {
        // Several kinds of weapons; orcs drop loot by chance (a thief adds to it): fight until one does.
        List<Item> dropped = new List<Item>();
        List<int> fallen = new List<int>();
        List<Dwarf> orcs = null;
        string printed = "";
        int gold = 0;
        // Up to 25 fresh battles, repeating while none dropped loot or none ended in victory.
        for (int tries = 0; tries < 25 && (dropped.Count == 0 || !printed.Contains("Victory!")); tries++)
        {
            // Both lists are cleared for each try because Fight only appends to them.
            dropped.Clear();
            fallen.Clear();
            printed = ToWar(main =>
            {
                Give(0, "White Death");
                Give(1, "Bow of Wrath");
                Give(2, "Staff of Water");
                main.enemyOrcs = orcs = Orcs(1, "Spear Orc", "Archer Orc", "Cleaver Orc");
                // Read inside prepare, after the new clan starts and before the battle, so it is
                // the baseline the bounty is added to.
                gold = main.gold;
            });
            printed += Fight(dropped, fallen);
        }

        MainManager main = MainManager.Instance;
        Assert.Contains(DwarfDatabase.BattleStartMessages, message => printed.Contains("[BattleAnnouncement(Clone)] " + message));
        Assert.Contains("[VictoryEffect] Victory!", printed);
        Assert.Equal(gold + orcs.Sum(orc => orc.bounty), main.gold);
        // One exp per orc faced: three orcs give 3, just as the lost battle's two orcs give 2.
        Assert.Equal(3, main.totalBattleStats["exp"]);
        Assert.Equal(3, main.totalBattleStats["kills"]);
        // Allows a shortfall of up to 3 against the orcs' combined max HP.
        Assert.True(main.totalBattleStats["damageDealt"] >= orcs.Sum(orc => DwarfHelpers.Instance.GetMaxHP(orc)) - 3);
        Assert.Equal(new[] { 0, 1, 2 }, main.battleStats.Keys.OrderBy(id => id));
        Assert.Equal(dropped, main.loot);
        // The ids seen falling, sorted, must match the dwarves marked hasFallen in list order,
        // which for a new clan runs 0, 1, 2.
        Assert.Equal(fallen.OrderBy(id => id), main.playerDwarfs.Where(dwarf => dwarf.hasFallen).Select(dwarf => dwarf.id));
    }

    [Fact]
    public void ALostBattleLeavesEveryDwarfFallenAndNoBounty()
    {
        int gold = 0;
        string printed = ToWar(main =>
        {
            // Level-40 orcs against a fresh clan are what make this battle a loss.
            main.enemyOrcs = Orcs(40, "Black Mage Orc", "Thunder Shaman Orc");
            gold = main.gold;
        });
        printed += Fight(new List<Item>(), new List<int>());

        MainManager main = MainManager.Instance;
        Assert.DoesNotContain("Victory!", printed);
        // At least one fall message, formatted with the name of one of the player's dwarves, must
        // have been printed.
        Assert.Contains(DwarfDatabase.DwarfHasFallenMessages, message => main.playerDwarfs.Any(dwarf => printed.Contains(string.Format(message, dwarf.name))));
        Assert.Equal(gold, main.gold);
        // Exp is still counted, one per orc, although the battle was lost.
        Assert.Equal(2, main.totalBattleStats["exp"]);
        Assert.Equal(0, main.totalBattleStats["kills"]);
        Assert.All(main.playerDwarfs, dwarf => Assert.True(dwarf.hasFallen));
        Assert.True(main.isGameOver());
    }

    [Fact]
    public void AnOrcChargingInRightAfterItsBlowIsPartedAndTheBattleEnds()
    {
        ToWar(main =>
        {
            // Leaves only the first dwarf to face the single orc.
            main.playerDwarfs.RemoveRange(1, 2);
            main.enemyOrcs = Orcs(1, "Spear Orc");
        });
        DwarfCombat[] fighters = Object.FindObjectsOfType<DwarfCombat>();
        DwarfCombat dwarf = fighters.Single(f => f.isPlayer), orc = fighters.Single(f => !f.isPlayer);
        Rigidbody2D dwarfBody = dwarf.GetComponent<Rigidbody2D>(), orcBody = orc.GetComponent<Rigidbody2D>();

        // The orc charges faster than the dwarf's blow can knock it back; their contact begins within the contact
        // offset, before the two boxes (0.3 wide) overlap.
        orcBody.velocity = new Vector2(-3, 0);
        // Starts the orc 0.005 beyond the 0.3 box width, plus the distance the two close in one
        // fixed step; for example, with the dwarf at rest and a fixedDeltaTime of 0.02, it starts
        // 0.365 away and is 0.305 away after one step.
        orc.transform.position = dwarf.transform.position + new Vector3(0.305f + (3 + dwarfBody.velocity.x) * Time.fixedDeltaTime, 0);
        // Passes only if the results open and nothing threw, which Fight itself asserts.
        Fight(new List<Item>(), new List<int>());
    }

    [Fact]
    public void BothSidesFallingTogetherEndTheBattleOnce()
    {
        var (dwarfs, orc) = Standoff();
        int gold = MainManager.Instance.gold;
        // Every dwarf and the orc take lethal blows before any further frame runs, so both sides
        // fall together.
        foreach (DwarfCombat dwarf in dwarfs) dwarf.ReceiveDamage(Blow(orc, 10000));
        orc.ReceiveDamage(Blow(dwarfs[0], 10000));
        Fight(new List<Item>(), new List<int>());

        // The orc's bounty is paid exactly once.
        Assert.Equal(gold + orc.dwarfStats.bounty, MainManager.Instance.gold);
        Assert.Equal(3, Object.FindObjectsOfType<DwarfItem>().Length);
    }

    [Fact]
    public void SettingsShowBarsInsteadOfIndicatorsAndNoCritsOrAllDamageNumbers()
    {
        foreach (int showDmg in new[] { 0, 1, 2 })
        {
            // Health bars are switched on only alongside the middle damage setting, so each bar
            // setting is tried at least once.
            bool showHP = showDmg == 1;
            ToWar(main =>
            {
                // Set inside prepare so the battle reads these values when it builds.
                PlayerPrefs.SetInt("settingShowHP", showHP ? 1 : 0);
                PlayerPrefs.SetInt("settingShowDmg", showDmg);
                main.enemyOrcs = Orcs(1, "Spear Orc", "Cleaver Orc");
            });
            foreach (DwarfSettings settings in Object.FindObjectsOfType<DwarfSettings>())
            {
                Assert.Equal(showHP, settings.HealthBar.activeSelf && settings.ManaBar.activeSelf);
                Assert.Equal(!showHP, settings.IndicatorHealth.activeSelf && settings.IndicatorMana.activeSelf);
            }

            List<TMP_Text> numbers = new List<TMP_Text>();
            // 3000 steps of 0.1 s cap the battle at 300 s, the same limit as Fight.
            for (int steps = 0; steps < 3000 && !SceneManager.GetSceneByBuildIndex(4).isLoaded; steps++)
            {
                play.Run("wait 0.1");
                // Only popups whose last character is a digit count as damage numbers, which
                // leaves out text popups such as "dodge".
                numbers.AddRange(Object.FindObjectsOfType<NumberPopup>().Select(popup => popup.GetComponent<TMP_Text>())
                    .Where(text => char.IsDigit(text.text[^1])).Except(numbers));
            }
            // Crits show in double size.
            if (showDmg == 0) Assert.Empty(numbers);
            if (showDmg == 1) Assert.All(numbers, number => Assert.Equal(2f, number.fontSize));
            // 3 - showDmg gives the expected size of a normal hit: setting 1 gives 2 (only crits
            // are shown), setting 2 gives 1 (every hit is shown).
            if (showDmg > 0) Assert.Contains(numbers, number => number.fontSize == 3 - showDmg);
        }
    }

    [Fact]
    public void RarityPreviewPlaysAndAnnouncesEachRarityInTurn()
    {
        // Starts directly in scene 5.
        play = new Play(5);
        foreach (string rarity in new[] { "Normal", "Good", "Rare", "Epic", "Legendary", "Mythic", "" })
        {
            // Each rarity gets 3.05 s; after the six rarities, the final empty entry expects no
            // particle system still playing.
            string printed = play.Run("wait 3.05");
            string[] playing = Object.FindObjectsOfType<ParticleSystem>().Where(ps => ps.isPlaying).Select(ps => ps.name).ToArray();
            if (rarity == "")
            {
                Assert.Empty(playing);
                continue;
            }
            Assert.Contains("[BattleAnnouncement(Clone)] " + rarity.ToLower(), printed);
            Assert.Equal(new[] { rarity + "PS" }, playing);
        }
        Assert.Equal(0, Engine.Exceptions);
    }

    // A built battle whose sides stand apart (the orc far off), to test the rules one blow at a time.
    private (DwarfCombat[] dwarfs, DwarfCombat orc) Standoff(params string[] gear)
    {
        ToWar(main =>
        {
            for (int i = 0; i < gear.Length; i++) Give(i, gear[i]);
            main.enemyOrcs = Orcs(1, "Archer Orc");
            // Position 1000 keeps the orc far from the dwarves, so the only hits are the ones the
            // test deals.
            main.enemyOrcs[0].position = 1000;
        });
        DwarfCombat[] fighters = Object.FindObjectsOfType<DwarfCombat>();
        // Sorted by id, so dwarfs[i] is playerDwarfs[i], the dwarf given gear[i].
        return (fighters.Where(f => f.isPlayer).OrderBy(f => f.dwarfStats.id).ToArray(), fighters.Single(f => !f.isPlayer));
    }

    private static DamageAndEffectContainer Blow(DwarfCombat attacker, float dmg, bool crit = false, DamageType type = DamageType.Normal)
    {
        // A zero vector, so the blows carry no knockback.
        return new DamageAndEffectContainer(crit, dmg, Vector2.zero) { attacker = attacker, damageType = type };
    }

    [Fact]
    public void DamageCritsResistancesShieldsAndHealing()
    {
        var (dwarfs, orc) = Standoff();
        DwarfCombat dwarf = dwarfs[0];
        DwarfStats stats = dwarf.dwarfStats;
        float max = stats.getMaxHealth();

        dwarf.ReceiveDamage(Blow(orc, 20, crit: true));
        // A crit of 20 takes 30, that is 1.5 times the damage.
        Assert.Equal(max - 30, stats.getCurrentHealth());
        stats.resistances[DamageType.Fire] = 50;
        dwarf.ReceiveDamage(Blow(orc, 20, type: DamageType.Fire));
        // 50 fire resistance halves 20 to 10, bringing the total lost to 40.
        Assert.Equal(max - 40, stats.getCurrentHealth());

        // A shield takes blows until it breaks; what it can't hold goes through.
        dwarf.statusHandler.ApplyBuff(StatusHandler.Buff.Shield, 30, dwarfs[1], 15);
        // The shield holds 15 (the last argument): the first 10 is absorbed completely.
        dwarf.ReceiveDamage(Blow(orc, 10));
        Assert.Equal(max - 40, stats.getCurrentHealth());
        dwarf.ReceiveDamage(Blow(orc, 10));
        // The second 10 breaks the shield with 5 left over, and only those 5 get through.
        Assert.Equal(max - 45, stats.getCurrentHealth());
        Assert.False(dwarf.statusHandler.HasBuff(StatusHandler.Buff.Shield));
        // Only damage that landed counts: 30 + 10 + 0 + 5 = 45, and the 15 the shield absorbed is
        // not included.
        Assert.Equal(new[] { 45f, 45f }, new[] { orc.dwarfStats.totalDmgDealt, stats.totalDmgReceived });

        // Healing is halved while bleeding and stops at full health; only what it restored counts.
        dwarf.statusHandler.ApplyDebuff(Debuff.Bleeding, 5, orc);
        dwarf.ReceiveHealing(20, false, dwarfs[1]);
        // 20 healing halved by bleeding to 10: max - 45 + 10 = max - 35.
        Assert.Equal(max - 35, stats.getCurrentHealth());
        dwarf.ReceiveHealing(100, false, dwarfs[1]);
        Assert.Equal(max, stats.getCurrentHealth());
        // The second heal restores only the missing 35, so the healer's total is 10 + 35 = 45.
        Assert.Equal(45, dwarfs[1].dwarfStats.totalHealDone);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void PoisonStacksTicksEverySecondAndWearsOff()
    {
        var (dwarfs, orc) = Standoff();
        DwarfCombat dwarf = dwarfs[0];
        float max = dwarf.dwarfStats.getMaxHealth();
        dwarf.statusHandler.ApplyDebuff(Debuff.Poisoned, 3, orc);
        // Applied twice to stack the poison before any time passes.
        dwarf.statusHandler.ApplyDebuff(Debuff.Poisoned, 3, orc);
        Assert.True(dwarf.GetComponent<DwarfOutfitter>().GetPoisonEffectPS().isPlaying);

        play.Run("wait 5");
        // Each tick does 2 * dexterity / 10; with dexterity 10, a tick does 2, so 6 health lost
        // means 3 ticks.
        float ticks = (max - dwarf.dwarfStats.getCurrentHealth()) / (2 * orc.dwarfStats.dexterity / 10f);
        Assert.InRange(ticks, 2.99f, 4.01f);
        // The lost health must be a whole number of ticks, with no partial tick.
        Assert.Equal(Math.Round(ticks), ticks, 3);
        Assert.False(dwarf.statusHandler.HasDebuff(Debuff.Poisoned));
        Assert.False(dwarf.GetComponent<DwarfOutfitter>().GetPoisonEffectPS().isPlaying);
        float health = dwarf.dwarfStats.getCurrentHealth();
        play.Run("wait 2");
        // Once the poison wears off, two more seconds cost no health.
        Assert.Equal(health, dwarf.dwarfStats.getCurrentHealth());
    }

    [Fact]
    public void DodgeDeathAndSuddenDeath()
    {
        var (dwarfs, orc) = Standoff("Staff of Water", "Assassins Blade");

        // A thief in his Dancing Dagger dodges every blow.
        DwarfCombat thief = dwarfs[1];
        float health = thief.dwarfStats.getCurrentHealth();
        // Sets the thief's ultimate flag directly, so the dodge does not depend on the ultimate
        // being triggered in play.
        thief.ultimateAttack = true;
        thief.ReceiveDamage(Blow(orc, 50));
        Assert.Equal(health, thief.dwarfStats.getCurrentHealth());
        Assert.Contains("[NumberPopupLeft(Clone)] dodge", play.Run("wait 0.1"));

        // A killing blow: the dwarf falls out of the fight, the orc counts the kill, the fall is announced and kept.
        DwarfCombat victim = dwarfs[2];
        victim.ReceiveDamage(Blow(orc, 10000));
        string printed = play.Run("wait 0.1");
        Assert.True(victim.dwarfStats.isDead);
        // The fallen dwarf is moved onto the IgnoreCollision layer.
        Assert.Equal(LayerMask.NameToLayer("IgnoreCollision"), victim.gameObject.layer);
        Assert.Equal(1, orc.dwarfStats.killCount);
        Assert.Contains(victim.dwarfStats.dwarfName, printed);
        Assert.True(MainManager.Instance.playerDwarfs[2].hasFallen);

        // After three minutes sudden death: the priest casts a last Healing Rain and joins the melee.
        play.Run("wait 170");
        // About 170 s into the battle, just under three minutes, the priest is still ranged.
        Assert.True(dwarfs[0].IsRanged());
        play.Run("wait 11");
        // 11 s more carries the battle past 180 s, which turns on sudden death and ends the
        // priest's ranged role.
        Assert.True(BattleManager.Instance.isSuddenDeath());
        Assert.False(dwarfs[0].IsRanged());
        Assert.Equal(0, Engine.Exceptions);
    }
}
