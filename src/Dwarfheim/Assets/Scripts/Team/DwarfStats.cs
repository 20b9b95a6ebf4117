/*
 * Holds one dwarf's numbers for a battle. SetFromData copies totals and equipment from a Dwarf,
 * builds resistances, health, mana, artifact bonuses, ultimate numbers and passives in a fixed
 * order, and then resets combat state through initCombatStats. Battle code reads getters such as
 * getAttackSpeed and getMovementSpeed. It changes state through reduceHealth, restoreHealth,
 * restoreMana and the arrow counters, which keep health, mana and arrows within their limits.
 * HealthBar and ManaBar read the health and mana fractions every frame.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DwarfStats : MonoBehaviour
{
    // GENES AND BASIC STATS
    public int stamina = 5;
    public int weight = 100;
    public int wisdom, intelligence, strength, dexterity, speed;
    public int weaponAttackMin, weaponAttackMax, attackSpeed;
    public int chanceToBleed, chanceToPoison, damageAgainstBleeding;
    public int lifeRegen, caneOfTheAncient;    
    public float bockBeerHealPerc;
    public int manaRestoreOnThunder;
    public int id, bounty;
    public bool isDead;
    public int killCount;
    public string dwarfName, ultimate, weaponType;
    public List<int> baseAttackNumbers;

    // private stats
    private int critChance = 15;
    private int critDamage = 150;
    public float lifeRegenInterval = 2f;

    /// <summary>
    /// SetFromData gives every DamageType an entry starting at 0. checkArtifacts then adds through
    /// the indexer, which needs those entries to exist already.
    /// </summary>
    public Dictionary<DamageAndEffectContainer.DamageType, int> resistances = new Dictionary<DamageAndEffectContainer.DamageType, int>();
    public List<int> ultimateAttackNumbers = new List<int>();
    /// <summary>
    /// Maxima are set in SetFromData. Current health and mana are then moved only through the
    /// methods below, which clamp them at the maxima and, for health, at 0.
    /// </summary>
    private float _currentHealth, _maxHealth, _currentMana, _maxMana;
    private float _ground = -0.45f;
    private float _minRange, _maxRange;
    
    // Stats for player
    public float totalDmgDealt, totalDmgReceived, totalHealDone;
    public string profession;
    /// <summary>
    /// AddArrow and RemoveArrow keep this between 0 and 6. Each arrow cuts movement speed by 5%.
    /// </summary>
    public int arrowCount;
    /// <summary>
    /// Stays 1 unless setupUltimateNumbers reads a target count for the equipped ultimate.
    /// </summary>
    public int numTargets = 1;

    public bool isUltimateSingleTarget;
    public List<string> specialItems = new List<string>();
    public List<string> specialItemsUsed = new List<string>();

    public Dwarf.Race race;

    public void SetFromData (Dwarf dwarf)
    {
        // The seven base keys are read with the indexer, so each must be present. The attack keys
        // are optional, but once AttackMin exists, AttackMax and AttackSpeed are read too.
        Dictionary<string, int> totalStats = DwarfHelpers.Instance.GetTotalStats(dwarf);
        id = dwarf.id;
        race = dwarf.race;
        bounty = dwarf.bounty;
        
        dwarfName = dwarf.name;
        profession = dwarf.GetProfession();

        stamina = totalStats["Stamina"];
        wisdom = totalStats["Wisdom"];
        intelligence = totalStats["Intelligence"];
        strength = totalStats["Strength"];
        dexterity = totalStats["Dexterity"];
        speed = totalStats["Speed"];
        weight = totalStats["Weight"];
        

        if(totalStats.ContainsKey("AttackMin"))
        {
            weaponAttackMin = totalStats["AttackMin"];
            weaponAttackMax = totalStats["AttackMax"];
            attackSpeed = totalStats["AttackSpeed"];
        }
        
        // "None" stays when no listed slot is filled. The checks run in priority order, so a
        // mainhand beats a shield, and an offhand sets only the weapon type, never the ultimate.
        ultimate = "None";
        weaponType = "None";

        if(dwarf.items["WeaponMainhand"] != null)
        {
            ultimate = dwarf.items["WeaponMainhand"].ultimate;
            weaponType = dwarf.items["WeaponMainhand"].type;
        }
        else if(dwarf.items["Shield"] != null)
        {
            ultimate = dwarf.items["Shield"].ultimate;
            weaponType = dwarf.items["Shield"].type;
        }
        else if(dwarf.items["WeaponOffhand"] != null)
        {
            weaponType = dwarf.items["WeaponOffhand"].type;
        }
        // This must run before checkArtifacts, whose resistance bonuses add into these entries.
        foreach(DamageAndEffectContainer.DamageType damageType in Enum.GetValues(typeof(DamageAndEffectContainer.DamageType)))
        {
            resistances.Add(damageType, 0);
        }

        isUltimateSingleTarget = DwarfHelpers.Instance.IsUltimateSingleTargetDamage(dwarf);
        
        _maxMana = dwarf.getMaxMana();
        // Max health must be known before checkArtifacts, because lifeRegenPerc is scaled by it.
        _maxHealth = DwarfHelpers.Instance.GetMaxHP(dwarf);
        baseAttackNumbers = DwarfHelpers.Instance.GetBaseAttack(dwarf);

        checkArtifacts(DwarfHelpers.Instance.GetSpecialStatsFromArtifacts(dwarf));

        // This runs before checkPassives so that the Fire and Ice Arrows bonuses also reach the
        // ultimate numbers.
        setupUltimateNumbers(dwarf);

        checkPassives(DwarfHelpers.Instance.GetPassives(dwarf));

        // This runs last because it reads _maxHealth, _maxMana, weaponType and ultimate, all set
        // above.
        initCombatStats();
    }

    /// <summary>
    /// The first scaling value always becomes the first ultimate number. For Phoenix and
    /// Thunderstorm the second value is a target count rather than a damage bound. For Piercing
    /// Arrow the third value is the target count and the second is the upper bound. For any other
    /// ultimate a second value is an upper bound, so [10, 20] makes getUltimateAmount roll 10 to
    /// 20.
    /// </summary>
    private void setupUltimateNumbers(Dwarf dwarf)
    {
        List<int> ultimates = DwarfHelpers.Instance.GetUltimateScalingNumbers(dwarf);
        if(ultimates.Count > 0)
        {
            ultimateAttackNumbers.Add(ultimates[0]);
            if(ultimate == "Phoenix" || ultimate == "Thunderstorm")
            {
                numTargets = ultimates[1];
            }
            else if (ultimate == "Piercing Arrow")
            {
                numTargets = ultimates[2];
                if(ultimates.Count > 1)
                {
                    ultimateAttackNumbers.Add(ultimates[1]);
                }
            }
            else if(ultimates.Count > 1)
            {
                ultimateAttackNumbers.Add(ultimates[1]);
            }
        }
    }

    // CRIT
    public float getCritChance()
    {
        return critChance / 100f;
    }
    public float getCritDamage()
    {
        return critDamage / 100f;
    }
    public bool isCriticalHit()
    {
        // Compares a uniform roll in 0 to 1 against the chance, so with critChance 15 about 15% of
        // calls return true.
        if(UnityEngine.Random.Range(0f, 1f) < getCritChance())
        {
            return true;
        }
        return false;
    }

    // COMBAT STATS
    public void initCombatStats()
    {
        isDead = false;
        killCount = 0;
        _currentHealth = _maxHealth;
        _minRange = 0.5f;
        _maxRange = 1.5f + UnityEngine.Random.Range(0f, 0.5f);
        if(weaponType.Contains("Holy Staff"))
        {
            _minRange = 0f;
        }
        if(weaponType.Contains("Banner"))
        {
            _minRange = 0f;
            _maxRange = 0.5f + UnityEngine.Random.Range(0f, 0.2f);
        }
        _currentMana = 0;
        if(ultimate == "Last Prayer" || ultimate == "Guardian")
        {
            _currentMana = _maxMana;
        }
    }
    /// <summary>
    /// Fire Arrows and Ice Arrows each add intelligence to every base and ultimate number, and
    /// having both adds it twice. For example, base [8, 12] with intelligence 5 becomes [13, 17].
    /// The poison and bleeding passives only record a name in specialItems.
    /// </summary>
    private void checkPassives(Dictionary<string, int> passives)
    {
        if(passives.ContainsKey("Fire Arrows"))
        {
            specialItems.Add("Fire Arrows");
            for(int i = 0; i < baseAttackNumbers.Count; i++)
            {
                baseAttackNumbers[i] += intelligence;
            }
            for(int i = 0; i < ultimateAttackNumbers.Count; i++)
            {
                ultimateAttackNumbers[i] += intelligence;
            }
        }
        if(passives.ContainsKey("Ice Arrows"))
        {
            specialItems.Add("Ice Arrows");
            for(int i = 0; i < baseAttackNumbers.Count; i++)
            {
                baseAttackNumbers[i] += intelligence;
            }
            for(int i = 0; i < ultimateAttackNumbers.Count; i++)
            {
                ultimateAttackNumbers[i] += intelligence;
            }
        }
        if(passives.ContainsKey("Poison Arrows"))
        {
            specialItems.Add("Poison Arrows");
        }
        if(passives.ContainsKey("Poison Blade"))
        {
            specialItems.Add("Poison Blade");
        }
        if(passives.ContainsKey("Bleeding Blade"))
        {
            specialItems.Add("Bleeding Blade");
        }
    }
    /// <summary>
    /// Most keys add to the current value. lifeRegenPerc is read per thousand of max health and
    /// truncated: 200 max health with 25 gives +5. lifeRegenInterval and caneOfTheAncient replace
    /// their value instead of adding. bockBeerHealPerc turns a percent into a fraction, so 30
    /// becomes 0.3. Flag keys only add a name to specialItems and ignore their value.
    /// </summary>
    private void checkArtifacts(Dictionary<string, int> statsFromArtifacts)
    {
        if(statsFromArtifacts.Count > 0)
        {
            if(statsFromArtifacts.ContainsKey("critChance"))
            {
                critChance += statsFromArtifacts["critChance"];
            }
            if(statsFromArtifacts.ContainsKey("critDamage"))
            {
                critDamage += statsFromArtifacts["critDamage"];
            }
            if(statsFromArtifacts.ContainsKey("lifeRegenPerc"))
            {
                lifeRegen += (int)(_maxHealth * statsFromArtifacts["lifeRegenPerc"] / 1000f);
            }
            if(statsFromArtifacts.ContainsKey("lifeRegenInterval"))
            {
                lifeRegenInterval = statsFromArtifacts["lifeRegenInterval"];
            }
            if(statsFromArtifacts.ContainsKey("chanceToPoison"))
            {
                chanceToPoison += statsFromArtifacts["chanceToPoison"];
            }
            if(statsFromArtifacts.ContainsKey("chanceToBleed"))
            {
                chanceToBleed += statsFromArtifacts["chanceToBleed"];
            }
            if(statsFromArtifacts.ContainsKey("damageAgainstBleeding"))
            {
                damageAgainstBleeding += statsFromArtifacts["damageAgainstBleeding"];
            }
            if(statsFromArtifacts.ContainsKey("resistMagic"))
            {
                // resistMagic raises Thunder, Fire and Ice together. resistThunder below stacks
                // onto Thunder again.
                resistances[DamageAndEffectContainer.DamageType.Thunder] += statsFromArtifacts["resistMagic"];
                resistances[DamageAndEffectContainer.DamageType.Fire] += statsFromArtifacts["resistMagic"];
                resistances[DamageAndEffectContainer.DamageType.Ice] += statsFromArtifacts["resistMagic"];
            }
            if(statsFromArtifacts.ContainsKey("resistThunder"))
            {
                resistances[DamageAndEffectContainer.DamageType.Thunder] += statsFromArtifacts["resistThunder"];
            }
            if(statsFromArtifacts.ContainsKey("lightningRod"))
            {
                specialItems.Add("Lightning Rod");
            }
            if(statsFromArtifacts.ContainsKey("immuneBurn"))
            {
                specialItems.Add("Burn Immunity");
            }
            if(statsFromArtifacts.ContainsKey("wardingAmulet"))
            {
                specialItems.Add("Warding Amulet");
            }
            if(statsFromArtifacts.ContainsKey("manaRestoreOnThunder"))
            {
                manaRestoreOnThunder += statsFromArtifacts["manaRestoreOnThunder"];
            }
            if(statsFromArtifacts.ContainsKey("bockBeer"))
            {
                specialItems.Add("Bock Beer");
            }
            if(statsFromArtifacts.ContainsKey("bockBeerHealPerc"))
            {
                bockBeerHealPerc = statsFromArtifacts["bockBeerHealPerc"] / 100f;
            }
            if(statsFromArtifacts.ContainsKey("caneOfTheAncient"))
            {
                caneOfTheAncient = statsFromArtifacts["caneOfTheAncient"];
            }
            if(statsFromArtifacts.ContainsKey("poisonVial"))
            {
                specialItems.Add("Poison Vial");
            }
        }
    }
    public float getMinRange()
    {
        return _minRange;
    }
    public float getMaxRange()
    {
        return _maxRange;
    }
    public float getCurrentHealth()
    {
        return _currentHealth;
    }
    public float getHealthPerc()
    {
        return _currentHealth / _maxHealth;
    }
    public float getMaxHealth()
    {
        return _maxHealth;
    }
    public float getManaPerc()
    {
        return _currentMana / _maxMana;
    }
    public float getHealAmount()
    {
        return intelligence;
    }
    /// <summary>
    /// Returns true whenever the pool ends at or above max, clamped to max. That includes calls
    /// made when it was already full.
    /// </summary>
    public bool restoreMana(float amount)
    {
        _currentMana += amount;
        if(_currentMana >= _maxMana)
        {
            _currentMana = _maxMana;
            return true;
        }
        return false;
    }
    public bool isManaFull()
    {
        return _currentMana >= _maxMana;
    }
    public void SetCurrentMana(int amount)
    {
        _currentMana = amount;
    }
    public float getMass()
    {
        return weight / 100f;
    }
    public float getGround()
    {
        return _ground;
    }
    public void setGround(float value)
    {
        _ground = value;
    }
    /// <summary>
    /// Speed 20 gives a base of 2.0. Bleeding halves it to 1.0, and 4 arrows scale it by 0.8 to
    /// 0.8. Six arrows, the cap, cost 30%.
    /// </summary>
    public float getMovementSpeed(StatusHandler status)
    {
        float moveSpeed = speed / 10f;
        if(status != null)
        {
            if(status.HasDebuff(StatusHandler.Debuff.Bleeding))
            {
                moveSpeed *= 0.5f;
            }
            if(status.HasBuff(StatusHandler.Buff.Inspire))
            {
                moveSpeed *= 1.25f;
            }
        }
        moveSpeed *= 1 - arrowCount / 20f; // lose 5% speed per arrow    
        return moveSpeed;
    }
    public float getAttackMelee()
    {
        // The int Random.Range excludes its upper bound, so the +1 makes weaponAttackMax
        // reachable. Strength 6 with a 3–5 weapon gives 9 to 11.
        return strength + UnityEngine.Random.Range(weaponAttackMin, weaponAttackMax + 1);
    }
    /// <summary>
    /// One entry is a fixed value. Two entries are an inclusive range rolled on each call.
    /// </summary>
    public float getBaseAttackAmount()
    {
        if(baseAttackNumbers.Count > 1)
        {
            return UnityEngine.Random.Range(baseAttackNumbers[0], baseAttackNumbers[1] + 1);
        }
        return baseAttackNumbers[0];
    }
    /// <summary>
    /// Falls back to the base attack when no ultimate numbers exist. One entry is fixed, two are an
    /// inclusive range, and anything else gives 0.
    /// </summary>
    public float getUltimateAmount()
    {
        if(ultimateAttackNumbers.Count == 0)
        {
            return getBaseAttackAmount();
        }
        else if(ultimateAttackNumbers.Count == 1)
        {
            return ultimateAttackNumbers[0];
        }
        else if(ultimateAttackNumbers.Count == 2)
        {
            return UnityEngine.Random.Range(ultimateAttackNumbers[0], ultimateAttackNumbers[1] + 1);
        }
        return 0f;
    }
    public float getAttackSpeed(StatusHandler status = null)
    {
        // This falls as attackSpeed plus dexterity rises. 10 plus 10 gives 5. Shocked raises it by
        // half to 7.5, and Inspire scales it by 0.75.
        float speed = 100f / (attackSpeed + dexterity);
        if(status != null)
        {
            if(status.HasDebuff(StatusHandler.Debuff.Shocked))
            {
                speed *= 1.5f;
            }
            if(status.HasBuff(StatusHandler.Buff.Inspire))
            {
                speed *= 0.75f;
            }
        }
        return speed;
    }
    /// <summary>
    /// Speed 20, dexterity 40 and weight 100 give x = 2 + 2 + 1 = 5. Y stays 0.
    /// </summary>
    public Vector2 getAcceleration()
    {
        Vector2 vector = new Vector2(1f, 0);
        float agi = dexterity / 20f;
        vector.x = speed / 10f + agi + getMass();
        return vector;
    }
    /// <summary>
    /// Strength pushes the force further back and higher: strength 10 gives (-110, 130).
    /// </summary>
    public Vector2 getImpactForce()
    {
        Vector2 vector = new Vector2(-100, 120);
        vector.x -= strength;
        vector.y += strength;
        return vector;
    }

    /// <summary>
    /// Returns true only on the hit that drops health to 0. Later calls return false without
    /// touching health, so a death is reported once.
    /// </summary>
    public bool reduceHealth(float value)
    {
        if(isDead)
        {
            return false;
        }

        _currentHealth -= value;
        if(_currentHealth <= 0)
        {
            _currentHealth = 0;
            isDead = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same threshold as reduceHealth but changes nothing and ignores isDead.
    /// </summary>
    public bool wouldKill(float value)
    {
        if(_currentHealth - value <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the health actually gained. With max 100, current 90 and a heal of 25, health goes
    /// to 115, the overflow of 15 is taken off, and 10 is returned with health clamped to 100. A
    /// dead dwarf gains 0.
    /// </summary>
    public float restoreHealth(float value)
    {
        if(isDead)
        {
            return 0f;
        }
        _currentHealth += value;
        if(_currentHealth >= _maxHealth)
        {
            value -= (_currentHealth - _maxHealth);
            _currentHealth = _maxHealth;
        }
        return value;
    }
    public float GetDodgeChance()
    {
        if(profession != "Thief")
        {
            return 0f;
        }
        // Only Thieves dodge. Dexterity 50 gives 1 − 200/250 = 0.2, and the chance approaches but
        // never reaches 1.
        return 1f - 200f / (200 + dexterity);
    }
    public void AddArrow()
    {
        if(arrowCount < 6)
        {
            arrowCount += 1;
        }
    }
    public void RemoveArrow()
    {
        if(arrowCount > 0)
        {
            arrowCount -= 1;
        }
    }
}
