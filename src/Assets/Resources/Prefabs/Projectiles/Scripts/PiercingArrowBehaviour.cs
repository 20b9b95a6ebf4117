/*
 * Drives a piercing-arrow ultimate that passes through dwarves as a trigger and hits up to the
 * shooter's numTargets of them. Start builds a single damage container from the shooter's stats
 * and arrow items and starts a 0.75 s timer. Each trigger with a DwarfCombat spends one hit and
 * reports it. The arrow is removed through DestroyGracefully when its hits run out or when the
 * timer ends, whichever comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PiercingArrowBehaviour : Projectile
{
    public ParticleSystem poisonPS;
    public ParticleSystem firePS;
    public ParticleSystem icePS;
    private ParticleSystem _activePS;
    private Rigidbody2D _rb;
	private Animator _animator;
    private SpriteRenderer _renderer;
    private DamageAndEffectContainer _attackEffects;
    private float _ground;
    /// <summary>
    /// Hits left; this stays 0 when no combatOrigin is set, so such an arrow never hits.
    /// </summary>
    private int _life;

    void Awake()
    {
        projectileType = ProjectileType.PiercingArrow;
    }

    void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _ground = Random.Range(-0.55f, -0.7f);
        _renderer = GetComponent<SpriteRenderer>();
        // The timer removes the arrow even if it still has hits left.
        StartCoroutine(DestroyDelayed(0.75f));

        if (combatOrigin != null) 
        {
            DwarfStats stats = combatOrigin.dwarfStats;
            _life = stats.numTargets;
            _attackEffects = new DamageAndEffectContainer();
            _attackEffects.dmg = stats.getUltimateAmount();
            _attackEffects.crit = stats.isCriticalHit();
            _attackEffects.attacker = combatOrigin;
            _attackEffects.ultimate = "Piercing Arrow";
            // The push is stronger than a normal arrow's and has an upward part: dexterity 10
            // gives 50 + 15 = 65 horizontally and 40 up, with the horizontal part negated for
            // enemy arrows.
            float force = (50.0f + stats.dexterity * 1.5f);
            if (gameObject.layer == LayerMask.NameToLayer("ArrowEnemy")) {
                force *= -1.0f;
            }
            _attackEffects.impactForce = new Vector2(force, 40.0f);

            // A later item check replaces _activePS and damageType, while each matching debuff is
            // added.
            if (stats.specialItems.Contains("Fire Arrows")) {
                firePS.gameObject.SetActive(true);
                _activePS = firePS;
                _attackEffects.damageType = DamageAndEffectContainer.DamageType.Fire;
                _attackEffects.debuffs.Add(StatusHandler.Debuff.Burning, new List<float>{0.25f, 10.0f});
            }
            if (stats.specialItems.Contains("Ice Arrows")) {
                icePS.gameObject.SetActive(true);
                _activePS = icePS;
                _attackEffects.damageType = DamageAndEffectContainer.DamageType.Ice;
                _attackEffects.debuffs.Add(StatusHandler.Debuff.Chilled, new List<float>{0.25f, 2.5f});
            }
            if (stats.specialItems.Contains("Poison Arrows")) {
                poisonPS.gameObject.SetActive(true);
                _activePS = poisonPS;
                _attackEffects.damageType = DamageAndEffectContainer.DamageType.Normal;
                _attackEffects.debuffs.Add(StatusHandler.Debuff.Poisoned, new List<float>{0.25f, 10.0f});
            }
        }
        else
        {
            Debug.LogError("No combatOrigin found for projectile: " + projectileType.ToString());
        }

    }

    // Update is called once per frame
    void Update()
    {
    }

	public override DamageAndEffectContainer GetDamageAndEffects()
    {
        return _attackEffects;
    }

	void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.GetComponent<DwarfCombat>() == null) {
            return;
        }
        // Once the hits are spent, further triggers do nothing.
        if (_life <= 0) {
            return;
        }
        // The count goes down before the hit is reported, so with numTargets 2 the second dwarf
        // brings _life to 0 and triggers removal right after its report.
        _life--;

        collider.GetComponent<DwarfCombat>().OnProjectileCollision(gameObject);
		if (_life == 0) {
			DestroyGracefully();
		}
    }

    IEnumerator DestroyDelayed(float delaySeconds) {
        yield return new WaitForSeconds(delaySeconds);
        DestroyGracefully();
    }

	public override void DestroyGracefully() 
    {
        // drop secondary particlesystem on override
        if (_activePS != null) {
            // Stopping and detaching the active particle system lets its trail finish after the
            // arrow is gone.
            _activePS.Stop();
            _activePS.gameObject.transform.parent = null;
        }
		Destroy(gameObject);
	}

}
