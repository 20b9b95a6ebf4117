/*
 * Runs one combatant on a horizontal battle line: it moves the combatant toward the other side,
 * keeps it on the ground, regenerates mana, fires ranged attacks, and resolves incoming melee,
 * projectile, shatter and healing effects. Start finds the sibling components and creates the
 * melee, status and popup helpers, plus a ranged helper for bow, staff or banner weapons, then
 * registers with the parent TeamManager. FixedUpdate calls CheckMovement before anything else,
 * then ticks timers, mana and ranged attacks unless the dwarf is dead or Frozen. Every damage path
 * ends in ReceiveDamage, which applies crit, knockback, status effects, dodge, shield, immunity
 * and death handling in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class DwarfCombat : MonoBehaviour
{
    public TeamManager teamManager;
    private BodyAnimation _bodyAnimator;
    public DwarfStats dwarfStats;
    public AudioSource attackAudio;
    public bool isPlayer = true;
    /// <summary>
    /// +1 for player-tagged objects and -1 otherwise; it signs acceleration, velocity and impact
    /// forces so one body of code serves both teams.
    /// </summary>
    private int _direction = 1;

    private Rigidbody2D _rb;
    /// <summary>
    /// Acceleration from the stats, with its x sign set by _direction in Start; CheckMovement adds
    /// it each physics step while the dwarf is below top speed.
    /// </summary>
    private Vector2 _accel;

    /// <summary>
    /// Collects elapsed time; UpdateMana spends it in 0.1 second chunks.
    /// </summary>
    private float _manaTimer;
    public bool ultimateAttack = false;
    /// <summary>
    /// A positive value means a timed ultimate is running. UpdateTimers counts it down, stops the
    /// animation once the value lies between -10 and 0, and then parks it at -20, so -20 is the
    /// idle value.
    /// </summary>
    public float ultimateActiveTimer = -20f;
    /// <summary>
    /// Latches so that the sudden-death handling in UpdateTimers runs only once.
    /// </summary>
    private bool _suddenDeath;
    /// <summary>
    /// 0 hides damage and healing numbers, 1 shows only crits, and any other value shows all of
    /// them.
    /// </summary>
    private int _displayDamageSetting;
    /// <summary>
    /// Grows across consecutive Piercing Arrow hits in ReceiveDamage and is reset to 1 when the
    /// dwarf is not being pushed back.
    /// </summary>
    private float _impactDampening = 1.0f;

    // Combat types
    private RangedCombat _rangedCombat;
    private MeleeCombat _meleeCombat;

    // Handlers
    public StatusHandler statusHandler;
    public PopupHandler popupHandler;

    // Projectiles
    private GameObject _throwingAxe;
    /// <summary>
    /// Arrow objects stuck in this dwarf, oldest first; AddArrow and RemoveArrow keep the
    /// dwarfStats arrow count in step with this list.
    /// </summary>
    private List<GameObject> _arrows = new List<GameObject>();

    // Audio
    private AudioClip _clipStossgebet;
    private AudioClip _clipHealingRain;
    private AudioClip _clipBurp;
    private AudioClip _clipOrcDeath;
    

	// Use this for initialization
	void Start()
	{
        // Any tag other than "Player" makes this an enemy that faces and moves left.
        if (this.tag != "Player")
	    {
	        _direction = -1;
	        isPlayer = false;
        }

	    teamManager = GetComponentInParent<TeamManager>();
		dwarfStats = GetComponent<DwarfStats>();
        _bodyAnimator = GetComponentInChildren<BodyAnimation>();
	    _bodyAnimator.SetDirection(_direction);
        _rb = GetComponent<Rigidbody2D>();
        _throwingAxe = Resources.Load("Combat/Prefabs/ThrowingAxe") as GameObject;

	    _accel = dwarfStats.getAcceleration();
	    _accel.x *= _direction;

        // Setup Combat
        _meleeCombat = (MeleeCombat) ScriptableObject.CreateInstance("MeleeCombat");
	    _meleeCombat.Init(this, _bodyAnimator);

        statusHandler = (StatusHandler) ScriptableObject.CreateInstance("StatusHandler");
        statusHandler.Init(this, _bodyAnimator);

	    float movementSpeed = dwarfStats.getMovementSpeed(statusHandler);
	    _rb.velocity = new Vector2(movementSpeed, 0.0f) * _direction;
	    _rb.mass = dwarfStats.getMass();

        // Matching is by substring, so "Holy Staff (2H)" also counts as ranged; UpdateTimers
        // relies on that when it calls _rangedCombat for holy staves.
        if (dwarfStats.weaponType.Contains("Bow (2H)") || 
            dwarfStats.weaponType.Contains("Staff (2H)") ||
            dwarfStats.weaponType.Contains("Banner (2H)"))
        {
            _rangedCombat = (RangedCombat)ScriptableObject.CreateInstance("RangedCombat");
            _rangedCombat.Init(this, _bodyAnimator);
        }
        popupHandler = (PopupHandler)ScriptableObject.CreateInstance("PopupHandler");
	    popupHandler.Init(_direction);

        attackAudio = GetComponentInChildren<AudioSource>();
        // The combat sound is scaled by the global sound volume when the dwarf is created.
        attackAudio.volume = SoundManager.Instance.soundVolume;
        _clipHealingRain = Resources.Load("Sounds/healing_rain") as AudioClip;
	    _clipStossgebet = Resources.Load("Sounds/stossgebet") as AudioClip;
	    _clipBurp = Resources.Load("Sounds/burp") as AudioClip;
	    _clipOrcDeath = Resources.Load("Sounds/orc_death") as AudioClip;

        _displayDamageSetting = SaveDataManager.Instance.GetShowDmgSetting();

	    if (dwarfStats.lifeRegen > 0)
        {
            // Life regeneration runs as a 180-second buff, 3 * 60, rather than as a per-frame
            // stat.
            statusHandler.ApplyBuff(StatusHandler.Buff.RingOfRestoration, 3 * 60, this, 0.0f);
        }

        // The team is told about the dwarf only after every helper exists, because the team may
        // call back into it.
        teamManager.SignalNewMember(this);
    }

	// Update is called once per frame
	void Update()
	{ }

    /// <summary>
    /// Cleared at the start of each physics step. DefendMelee sets it, so a Thief gets at most one
    /// evasive push per step even when several collisions arrive in that step.
    /// </summary>
    private bool _forceApplied;
    void FixedUpdate()
    {
        _forceApplied = false;
        // Movement runs before the dead check, so corpses still land, snap to the ground and stop.
        bool isMovling = CheckMovement();
        if (dwarfStats.isDead)
        {
            // Dead people don't need any updates xP
            return;
        }

        // Timers run before the Frozen check, so status timers keep counting and the freeze can
        // run out.
        UpdateTimers();

	    if (statusHandler.HasDebuff(StatusHandler.Debuff.Frozen))
	    {
	        // Frozen dwarfs also don't need updates, they're kinda dead.
	        return;
	    }

        UpdateMana();
        // CheckMovement returns false only for a ranged dwarf that has stopped because an enemy is
        // in range, so that is the only time it shoots.
        if (!isMovling && IsRanged())
        {
            _rangedCombat.Attack();
        }
    }

    private void UpdateMana()
    {
        // Mana does not regenerate while an ultimate is being used or its timer is running.
        if (isUltimateActive(dwarfStats.ultimate) || isUltimateTimerActive(dwarfStats.ultimate))
        {
            return;
        }

        _manaTimer += Time.deltaTime;
        // Example: the timer at 0 plus a step of 0.25 gives two ticks (0.25, then 0.15) and leaves
        // 0.05. Each tick restores 1 + wisdom/20, so wisdom 40 gives 3 per tick.
        while (_manaTimer > 0.1f)
        {
            RestoreMana(1.0f + dwarfStats.wisdom / 20.0f);
            _manaTimer -= 0.1f;
        }
    }

    private void UpdateTimers()
    {
        statusHandler.UpdateTimers();

        // Keep track of Ultimate Attacks
        if (ultimateActiveTimer > 0)
        {
            ultimateActiveTimer -= Time.deltaTime;
        }
        else if (ultimateActiveTimer > -10.0f)
        {
            _bodyAnimator.StopUltimateAnimation();
            ultimateActiveTimer = -20.0f;
        }

        if (!_suddenDeath && BattleManager.Instance.isSuddenDeath())
        {
            // At sudden death, holy staff and banner users fire their ultimate once, lose all mana
            // and drop ranged combat, so from then on they advance and fight in melee.
            if (dwarfStats.weaponType.Contains("Holy Staff (2H)") || dwarfStats.weaponType.Contains("Banner (2H)"))
            {
                _rangedCombat.UseUltimate();
                dwarfStats.SetCurrentMana(0);
                _rangedCombat = null;
            }
            _suddenDeath = true;
        }
    }
    
    public bool IsEnemyInRange(float range)
    {
        int layerMask = 1 << LayerMask.NameToLayer("Enemy");
        Vector2 checkPos = transform.position;
        // The ray starts 0.15 below the pivot and reaches range units in the facing direction; a
        // hit converts to true.
        checkPos.y -= 0.15f;

        if (isPlayer)
        {
            var hit = Physics2D.Raycast(checkPos, Vector2.right, range, layerMask);
            if (hit)
            {
                return true;
            }
        }
        else
        {
            layerMask = 1 << LayerMask.NameToLayer("Player");
            var hit = Physics2D.Raycast(checkPos, Vector2.left, range, layerMask);
            if (hit)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsGrounded()
    {
        // A 0.001 tolerance counts a dwarf resting exactly on the ground line as grounded.
        return _rb.transform.position.y <= dwarfStats.getGround() + 0.001f;
    }

    bool CheckMovement()
    {
        bool isGrounded = IsGrounded();
		bool isRangeClear = CheckRanged();

        // A top speed of 0 for the dead or Frozen sends any forward motion into the braking branch
        // below.
        float maxVelocity = 0;
        if (!dwarfStats.isDead && !statusHandler.HasDebuff(StatusHandler.Debuff.Frozen))
        {
            maxVelocity = dwarfStats.getMovementSpeed(statusHandler);
        }

		// _direction * velocity.x is forward speed for either team, so one comparison works for
		// both sides.
		if (_direction * _rb.velocity.x < maxVelocity)
        {
			if (isGrounded && isRangeClear)
            {
                _rb.AddForce(_accel);
			}
        }
        else
        {
            if (dwarfStats.isDead)
            {
                if (isGrounded)
                {
                    // Stop movement on ground
                    _rb.isKinematic = true;
                    _rb.velocity = Vector2.zero;
                }
            }

            if (isGrounded && statusHandler.HasDebuff(StatusHandler.Debuff.Frozen))
            {
                _rb.velocity = Vector2.zero;
            }
        }

        // Anything that sank below the ground line is lifted back onto it, and its vertical speed
        // is cleared.
        if (_rb.transform.position.y < dwarfStats.getGround())
        {
            _rb.velocity = new Vector2(_rb.velocity.x, 0.0f);
            Vector3 position = transform.position;

            position.y = dwarfStats.getGround();
            transform.position = position;
        }
        
        if (isGrounded)
        {
            // Gravity scale also serves as the airborne flag. On landing, gravity is switched off,
            // vertical speed is cleared, the position is snapped and a pending Axe Throw is
            // released. Leaving the ground turns gravity back on.
            if (_rb.gravityScale > 0.1f)
            {
                _rb.gravityScale = 0.0f;
                _rb.velocity = new Vector2(_rb.velocity.x, 0.0f);
                
                Vector3 position = transform.position;
                position.y = dwarfStats.getGround();
                transform.position = position;

                if (isUltimateActive("Axe Throw"))
                {
                    _meleeCombat.ThrowAxe();
                }
            }
        }
        else if (_rb.gravityScale < 0.1f)
        {
            _rb.gravityScale = 1.0f;
        }

        // True unless a ranged dwarf is holding its position.
        return isRangeClear;
    }

    bool CheckRanged()
    {
        if (!IsRanged())
        {
            return true;
        }

        Vector2 velocity = _rb.velocity;
        float xVel = isPlayer? velocity.x: -velocity.x;
        // Only forward or zero motion is halted. A dwarf knocked backward keeps sliding, because
        // xVel is negative then.
        if (IsEnemyInRange(dwarfStats.getMaxRange()) && xVel >= 0)
        {
            velocity.x = 0.0f;
            _rb.velocity = velocity;
            return false;
        }
        return true;
    }

    public void OnProjectileCollision(GameObject projectileObject)
    {
        if (dwarfStats.isDead)
        {
            return;
        }

        Projectile projectile = projectileObject.GetComponent<Projectile>();
        // An active Barrier blocks every projectile without damage.
        if (isUltimateTimerActive("Barrier"))
        {
            projectile.DestroyGracefully();
            popupHandler.DisplayText(transform.position, "block", Color.green);
            return;
        }

        DamageAndEffectContainer attackData = projectile.GetDamageAndEffects();

        if (projectile.projectileType == Projectile.ProjectileType.Arrow)
        {   
            // With a Shield the arrow deals damage and is removed at once. Otherwise it sticks in
            // the dwarf and falls through to ReceiveDamage below.
            if (statusHandler.HasBuff(StatusHandler.Buff.Shield))
            {
                // Cannot be dodged
                ReceiveDamage(attackData);
                projectile.DestroyGracefully();
                return;
            }
            else
            {
                _bodyAnimator.GetHit(_direction);
                AddArrow(projectileObject);
            }
        }
        
        if (projectile.projectileType == Projectile.ProjectileType.ThrowingAxe || 
            projectile.projectileType == Projectile.ProjectileType.StaggeringShot)
        {
            _bodyAnimator.GetHit(_direction);
        }

        if (projectile.projectileType == Projectile.ProjectileType.PiercingArrow)
        {
            Flash(Color.red);
            _bodyAnimator.GetHit(_direction);
        }

        ReceiveDamage(attackData);
    }

    public void AddArrow(GameObject arrow)
    {
        dwarfStats.AddArrow();
        _arrows.Add(arrow);
    }

    public void RemoveArrow()
    {
        // The stat count drops even when the list is empty. Otherwise the oldest stuck arrow is
        // destroyed.
        dwarfStats.RemoveArrow();
        if (_arrows.Count > 0)
        {
            _arrows[0].GetComponent<Projectile>().DestroyGracefully();
            _arrows.RemoveAt(0);
        }
    }

    public void RemoveAllArrows()
    {
        if (_arrows.Count > 0)
        {
            foreach (GameObject arrow in _arrows)
            {
                arrow.GetComponent<Projectile>().DestroyGracefully();
            }
            _arrows.Clear();
        }

        // The count is reset to 0 outright, not decremented per arrow.
        dwarfStats.arrowCount = 0;
    }
    
    /** Gets called when a dwarf physically touches another dwarf */
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Collisions with anything other than another dwarf are ignored.
        if (collision.collider.gameObject.GetComponent<DwarfCombat>() == null)
        {
            return;
        }

        DwarfCombat attacker = collision.collider.gameObject.GetComponent<DwarfCombat>();

        // Each dwarf in a collision runs this handler for itself, so both take the other's blow.
        // Attack builds the data, DefendMelee adjusts damage and knockback, and ReceiveDamage
        // applies them.
        DamageAndEffectContainer attackEffects = attacker.Attack();
        attackEffects.dmg = DefendMelee(attackEffects);
        ReceiveDamage(attackEffects);
    }

    /** Calculate actual damage taken from an attack */
    float DefendMelee(DamageAndEffectContainer attackEffects)
    {
        Vector2 impactForce = attackEffects.impactForce;
        float dmg = attackEffects.dmg;
        // A Shatter melee hit deals nothing here; its damage comes later through Shatter.
        if (attackEffects.ultimate == "Shatter")
        {
            return 0.0f;
        }

        // The attacker's knockback is mirrored so that it pushes toward this dwarf's back.
        impactForce.x *= _direction;
        if (isUltimateTimerActive("Shieldwall"))
        {
            // Example: 40 damage with force (200, 100) becomes 20 damage with force (50, 25).
            impactForce = impactForce / 4f;
            dmg = dmg / 2f;
            dwarfStats.totalDmgReceived += dmg;
        }

        if (attackEffects.ultimate == "Execute")
        {
            // Example: 20 health out of 100 is at most 25%, so damage becomes 20 + 10 = 30, which
            // is always lethal, and the number popup is replaced by "executed".
            dmg *= 1.5f;
            if (dwarfStats.getHealthPerc() <= 0.25f)
            {
                attackEffects.displayDmg = false;
                dmg = dwarfStats.getCurrentHealth() + 10.0f;
                popupHandler.DisplayText(transform.position, "executed", Color.red);
            }
        }

        // This tests the incoming damage, not the reduced dmg, so a Shieldwall hit still plays the
        // animation.
        if (attackEffects.dmg > 0.0f) // Don't play animation if no damage was dealt
        {
            _bodyAnimator.GetHit(_direction);
        }

        if (dwarfStats.profession == "Thief")
        {
            if (!_forceApplied)
            {
                _forceApplied = true;
                // Example: dexterity 20 at 60% health gives (200 + 100) * 0.4 = 120, so the force
                // is (-150, 170) times the facing. At full health it is (-30, 50). The attacker's
                // own knockback is zeroed in its place.
                float horizontalComponent = (200 + dwarfStats.dexterity * 5) * (1 - dwarfStats.getHealthPerc());
                float xForce = -30.0f - horizontalComponent;
                float yForce = 50.0f + horizontalComponent;
                Vector2 newForce = new Vector2(_direction*xForce, yForce);
                _rb.AddForce(newForce);
                attackEffects.impactForce = new Vector2(0, 0);
            }
        }
        else
        {
            attackEffects.impactForce = impactForce;
        }
        return dmg;
    }

    public bool isUltimateTimerActive(string ultimateName)
    {
        // The timer variant covers duration ultimates; isUltimateActive checks the ultimateAttack
        // flag during the attack itself.
        return ultimateActiveTimer > 0 && dwarfStats.ultimate == ultimateName;
    }

    public bool isUltimateActive(string ultimateName)
    {
        return ultimateAttack && dwarfStats.ultimate == ultimateName;
    }

    public void ReceiveDamage(DamageAndEffectContainer attackEffects, bool showDmgNumber = true, bool isDodgeable = true)
    {
        DwarfStats attacker = attackEffects.attacker.dwarfStats;
        float dmg = attackEffects.dmg;
        bool isCrit = attackEffects.crit;
        if (isCrit)
        {
            // A crit multiplies damage by the attacker's crit damage and knockback by 1.2.
            dmg *= attacker.getCritDamage();
            attackEffects.impactForce *= 1.2f;
        }

        if (attackEffects.ultimate == "Piercing Arrow")
        {
            // IMMOVABLE, Shield can stop this
            if (_rb.velocity.x*_direction < 0.0f)
            {
                // Each Piercing Arrow hit that lands while the dwarf is moving backward quadruples
                // the damping (4, 16, 64...) and divides the force by it. The reset to 1 affects
                // only later hits.
                _impactDampening *= 4;
                attackEffects.impactForce /= _impactDampening;                
            }
            else
            {
                _impactDampening = 1.0f;
            }
        }

        if (attackEffects.ultimate == "Staggering Shot")
        {
            // Staggering Shot stops a dwarf that is advancing.
            if (_rb.velocity.x * _direction > 0)
            {
                _rb.velocity = Vector2.zero;
            }
        }

        // Knockback is applied before the dodge roll, so dodged hits still push.
        _rb.AddForce(attackEffects.impactForce);

        // Status effects are rolled before the dodge, so a dodged hit can still bleed or poison.
        dmg *= CheckStatEffects(attackEffects);

        // Dodge calculations
        bool isDodge = Random.Range(0f, 1f) < dwarfStats.GetDodgeChance();
        if (isDodgeable)
        {
            if (isDodge || isUltimateActive("Dancing Dagger"))
            {
                popupHandler.DisplayText(transform.position, "dodge", Color.green);
                dmg = 0;
            }
        }

        if (statusHandler.HasBuff(StatusHandler.Buff.Shield))
        {
            dmg = statusHandler.ApplyDamageToShield(dmg);
        }

        // Last stand
        if (dwarfStats.wouldKill(dmg) && dwarfStats.specialItems.Contains("Warding Amulet"))
        {
            dwarfStats.specialItems.Remove("Warding Amulet");
            dwarfStats.specialItemsUsed.Add("Warding Amulet");

            statusHandler.RemoveAllDebuffs();
            statusHandler.ApplyBuff(StatusHandler.Buff.Immune, 3f, this, 0.0f);
        }

        if (dmg > 0.0f && statusHandler.HasBuff(StatusHandler.Buff.Immune))
        {
            popupHandler.DisplayText(transform.position, "immune", Color.green);
            dmg = 0.0f;
        }

        // Bloodseeker
        if (attackEffects.ultimate == "Bloodseeker")
        {
            // Uses the final damage after dodge, shield and immunity; 40 damage on a bleeding
            // target heals the attacker 40, otherwise 20.
            float healAmount = dmg / 2;
            if (statusHandler.HasDebuff(StatusHandler.Debuff.Bleeding))
            {
                healAmount = dmg;
            }

            attackEffects.attacker.ReceiveHealing(healAmount, false, attackEffects.attacker);
        }
        
        dwarfStats.totalDmgReceived += dmg;
        attacker.totalDmgDealt += dmg;
        // On the killing blow, debuffs are cleared, the body gets a small upward pop, stops
        // colliding and has its ground lowered by 0.26 so it lands below the line. Only enemies
        // roll loot.
        if (dwarfStats.reduceHealth(dmg))
        {
            statusHandler.RemoveAllDebuffs();
            _rb.velocity = Vector2.zero;
            Vector2 impactForce = new Vector2(0, 100);
            _rb.AddForce(impactForce);
            _bodyAnimator.DeathAnimation();
            gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");

            dwarfStats.setGround(dwarfStats.getGround() - 0.26f);
            teamManager.SignalDeath(dwarfStats, attacker);

            if (!isPlayer)
            {
                if (dwarfStats.race == Dwarf.Race.Orc)
                {
                    attackAudio.clip = _clipOrcDeath;
                    attackAudio.pitch = Random.Range(0.6f, 1.2f);
                    attackAudio.Play();
                }

                CheckLoot();
            }

        }
        else if (dwarfStats.getHealthPerc() < 0.25f)
        {
            CheckLowHealthEffects();
        }

        if (_displayDamageSetting == 0)
        {
            showDmgNumber = false;
        }

        // Setting 1 narrows the popups to crits only.
        if (_displayDamageSetting == 1 & showDmgNumber)
        {
            showDmgNumber = isCrit;
        }
        
        // Damage below 1 never gets a popup.
        if (showDmgNumber && dmg >= 1)
        {
            popupHandler.DisplayDamage(transform.position, dmg, isCrit, isPlayer);
        }
    }

    private void CheckLowHealthEffects()
    {
        // Bock Beer is used up on its first low-health hit and heals a share of max health, for
        // example 200 * 0.3 = 60. Without it the team is signalled instead.
        if (dwarfStats.specialItems.Contains("Bock Beer"))
        {
            dwarfStats.specialItems.Remove("Bock Beer");
            dwarfStats.specialItemsUsed.Add("Bock Beer");

            attackAudio.pitch = Random.Range(0.6f, 1.1f);
            attackAudio.clip = _clipBurp;
            attackAudio.Play();
            Flash(Color.green);
            
            float healamount = dwarfStats.getMaxHealth() * dwarfStats.bockBeerHealPerc;
            ReceiveHealing(healamount, false, this);

            statusHandler.ApplyBuff(StatusHandler.Buff.Drunk, 10.0f, this, 0.0f);
        }
        else
        {
            teamManager.SignalLowHealth(this);
        }
    }

    public void ReceiveHealing(float amount, bool isCrit, DwarfCombat healerCombat)
    {
        DwarfStats healerStats = healerCombat.dwarfStats;

        // Bleeding halves healing before the crit multiplier: 40 with crit damage 2.0 stays 40.
        if (statusHandler.HasDebuff(StatusHandler.Debuff.Bleeding))
        {
            amount *= 0.5f;
        }

        if (isCrit)
        {
            amount *= healerStats.getCritDamage();
        }

        bool showHealingNumber = true;
        if (_displayDamageSetting == 0)
        {
            showHealingNumber = false;
        }

        if (_displayDamageSetting == 1)
        {
            showHealingNumber = isCrit;
        }

        if (showHealingNumber && amount >= 1)
        {
            popupHandler.DisplayHealing(transform.position, amount, isCrit);
        }

        // The healer is credited with the amount restoreHealth returns, not the requested amount.
        healerStats.totalHealDone += dwarfStats.restoreHealth(amount);
    }

    float CheckStatEffects(DamageAndEffectContainer attackEffects)
    {
        DwarfStats attacker = attackEffects.attacker.dwarfStats;
        float multiplier = 1.0f;

        // Apply debuffs
        if (attackEffects.debuffs.Count > 0)
        {
            foreach (KeyValuePair<StatusHandler.Debuff, List<float>> debuff in attackEffects.debuffs)
            {
                // Value[0] is the chance to apply and Value[1] is the duration passed to
                // ApplyDebuff.
                if (Random.Range(0f, 1f) < debuff.Value[0])
                {
                    statusHandler.ApplyDebuff(debuff.Key, debuff.Value[1], attackEffects.attacker);
                }
            }
        }

        // Bleed
        if (Random.Range(0f, 1f) < attacker.chanceToBleed/100f)
        {
            statusHandler.ApplyDebuff(StatusHandler.Debuff.Bleeding, 5f, attackEffects.attacker);
        }

        // Poison
        if (Random.Range(0f, 1f) < attacker.chanceToPoison/100f)
        {
            statusHandler.ApplyDebuff(StatusHandler.Debuff.Poisoned, 10f, attackEffects.attacker);
        }

        // POISON VIAL - Poison all Single Target ultimates
        if (attacker.specialItems.Contains("Poison Vial"))
        {
            if (attackEffects.ultimate != "None" && attacker.isUltimateSingleTarget)
            {
                statusHandler.ApplyDebuff(StatusHandler.Debuff.Poisoned, 10.0f, attackEffects.attacker);
            }
        }

        // Bleed damage modifiers
        if (statusHandler.HasDebuff(StatusHandler.Debuff.Bleeding))
        {
            // The factors multiply. Example: +50% against bleeding, 20 resistance and 10 cane give
            // 1.5 * 0.8 * 0.9 = 1.08.
            multiplier *= 1 + attacker.damageAgainstBleeding/100f;
        }

        multiplier *= 1 - dwarfStats.resistances[attackEffects.damageType] / 100f;

        multiplier *= 1 - dwarfStats.caneOfTheAncient/100f;
        
        // Execute ignores every reduction below 1 but keeps bonuses above it.
        if (attackEffects.ultimate == "Execute")
        {
            // No Armour against execute
            if (multiplier < 1.0f)
            {
                multiplier = 1.0f;
            }
        }

        // Reductions summing past 100% would heal, so the multiplier is clamped at 0.
        if (multiplier < 0)
        {
            Debug.LogError("Damage multiplier below 0!");
            multiplier = 0.0f;
        }
        return multiplier;
    }

    public void Flash(Color color)
    {
        _bodyAnimator.Flash(color);
    }

    #region Getters

    public GameObject GetShoulderPoint()
    {
        return _bodyAnimator.ShoulderPoint;
    }

    public bool RestoreMana(float amount)
    {   
        // No mana is gained while a timed ultimate runs, whatever the caller is.
        if (ultimateActiveTimer > 0)
        {
            return false;
        }

        // Drunk and Shocked stack: 1.5 * 0.5 = 0.75 of the amount.
        if (statusHandler.HasBuff(StatusHandler.Buff.Drunk))
		{
			amount = 1.5f*amount;
		}

        if (statusHandler.HasDebuff(StatusHandler.Debuff.Shocked))
        {
            amount = 0.5f * amount;
        }

        if (dwarfStats.restoreMana(amount))
        {
            return true;
        }
        return false;
    }
    
    #endregion

    /** This is called when the dancing dagger buff ends */
    public void Shatter(DwarfCombat combatOrigin)
    {
        DwarfStats attackerStats = combatOrigin.dwarfStats;
        Vector2 impactForce = attackerStats.getImpactForce();

        // Adjust the impactForce for better effect.
        impactForce.x -= 50;
        impactForce.y += 50;
        impactForce *= dwarfStats.getMass();
        impactForce.x *= _direction;

        _bodyAnimator.GetHit(_direction);

        DamageAndEffectContainer attackEffects = new DamageAndEffectContainer(attackerStats.isCriticalHit(), attackerStats.getAttackMelee(), impactForce);
        // Heavier targets take more: base 40 on mass 2 gives 20 + 20 = 40.
        attackEffects.dmg = attackEffects.dmg/2f + attackEffects.dmg/4f * dwarfStats.getMass();
        attackEffects.attacker = combatOrigin;
        attackEffects.impactForce = impactForce;
        ReceiveDamage(attackEffects);
    }

    public void HealingRain(DwarfCombat healerDwarf)
    {
        // The healer's audio source plays this dwarf's loaded clip.
        healerDwarf.attackAudio.clip = _clipHealingRain;
        healerDwarf.attackAudio.Play();
        statusHandler.RemoveDebuff(StatusHandler.Debuff.Burning);
        statusHandler.ApplyBuff(StatusHandler.Buff.HealingRain, 3f, healerDwarf, 0.0f);
    }

    public void Stossgebet(DwarfCombat healerDwarf)
    {
        healerDwarf.attackAudio.clip = _clipStossgebet;
        healerDwarf.attackAudio.Play();
        RemoveAllArrows();
        DwarfStats healerDwarfStats = healerDwarf.dwarfStats;
        // Always counted as a crit, so the healer's crit damage multiplies four times its heal
        // amount.
        ReceiveHealing(healerDwarfStats.getHealAmount()*4f, true, healerDwarf);
        _bodyAnimator.Stossgebet();
    }

    public bool LastPrayer()
    {
        // Depends on the ranged helper, which exists only for ranged weapons.
        return _rangedCombat.LastPrayer();
    }

    public DamageAndEffectContainer Attack()
    {
        return _meleeCombat.Attack();
    }

    public float GetCurrentHelmetPosition()
    {
        // Offsets the helmet height from the animator by -0.16 relative to the transform.
        return transform.position.y + (_bodyAnimator.GetCurrentHelmetOffset() - 0.16f);
    }

    private void CheckLoot()
    {
        Item item = BattleManager.Instance.CheckEnemyForItem(dwarfStats);
        if (item != null)
        {
            Vector2 itemPos = transform.position;
            itemPos.y = dwarfStats.getGround();
            // The loot box spawns at ground level under the body and carries the item
            // BattleManager picked.
            GameObject itemBox = Instantiate(Resources.Load("Combat/Prefabs/ItemDrop") as GameObject, itemPos, Quaternion.identity);
            ItemDropBehaviour itemBehaviour = itemBox.GetComponent<ItemDropBehaviour>();
            itemBehaviour.item = item;
        }
    }

    public bool IsRanged()
    {
        // Null after the sudden-death switch as well as for melee weapons.
        return _rangedCombat != null;
    }

    public void ApplyImpact(Vector2 impact)
    {
        // Lets other scripts push this dwarf through the same physics body.
        _rb.AddForce(impact);
    }
}
