/*
 * Drives a fired arrow, including the staggering-shot variant. Start builds one damage container
 * from the shooter's stats and arrow items, Update turns the sprite along its velocity until it
 * lands or sticks, and a collision with a dwarf embeds it and reports the hit to that dwarf's
 * DwarfCombat. Once _hit_obstacle is set by landing or hitting, the rotation, ground checks,
 * further hits and the delayed removal all stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowBehaviour : Projectile
{
    public ParticleSystem poisonPS;
    public ParticleSystem firePS;
    public ParticleSystem icePS;
    /// <summary>
    /// Holds whichever element particle system was switched on last; only this one is stopped on
    /// impact or detached on removal.
    /// </summary>
    private ParticleSystem _activePS;
    private Rigidbody2D _rb;
	private Animator _animator;
    private SpriteRenderer _renderer;
    private DamageAndEffectContainer _attackEffects;
    /// <summary>
    /// Y height at which the arrow counts as landed, drawn randomly per arrow so landed arrows rest
    /// at slightly different heights.
    /// </summary>
    private float _ground;
    private bool _hit_obstacle;

    private void Start()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animator = GetComponent<Animator>();
        _ground = Random.Range(-0.6f, -0.75f);
        _hit_obstacle = false;
        isStuckInHelmet = false;
        _renderer = GetComponent<SpriteRenderer>();

        if (projectileType == ProjectileType.StaggeringShot) {
            // The staggering shot flies level because Y is frozen against gravity, and the 1.5 s
            // timer removes it if it never hits.
            _rb.constraints |= RigidbodyConstraints2D.FreezePositionY;
            StartCoroutine(DestroyDelayed(1.5f));
        }

        if (combatOrigin != null) 
        {
            DwarfStats stats = combatOrigin.dwarfStats;
            _attackEffects = new DamageAndEffectContainer();
            _attackEffects.dmg = stats.getBaseAttackAmount();
            if (projectileType == ProjectileType.StaggeringShot) {
                _attackEffects.dmg = stats.getUltimateAmount();
                _attackEffects.ultimate = "Staggering Shot";
            }

            _attackEffects.crit = stats.isCriticalHit();
            _attackEffects.attacker = combatOrigin;
            // The push grows with dexterity: dexterity 5 gives 10 + 5 = 15, and enemy arrows flip
            // it to -15 so it points the other way.
            float force = (10.0f + stats.dexterity * 1.0f);
            if (gameObject.layer == LayerMask.NameToLayer("ArrowEnemy")) {
                force *= -1.0f;
            }
            _attackEffects.impactForce = new Vector2(force, 0.0f);


            // The three item checks run in order, so with several items the last one wins for
            // _activePS and damageType, while each matching debuff is still added.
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
    }

    // Update is called once per frame
    void Update()
    {
        if (!_hit_obstacle) {
            trackMovement();
            checkGroundHit();
        }
    }


    private void checkGroundHit()
    {
        // Landing freezes the arrow as a shaft and moves it to the IgnoreCollision layer so it can
        // no longer hit anyone.
        if (transform.position.y <= _ground) {
            _rb.velocity = Vector2.zero;
            _rb.isKinematic = true;
            _animator.Play("arrow_shaft", 0);
            gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");
            _hit_obstacle = true;
            if (_activePS != null) {
                _activePS.Stop();
            }
        }
    }

	public override DamageAndEffectContainer GetDamageAndEffects()
    {
        return _attackEffects;
    }

    private void trackMovement()
    {
        Vector2 velocity = _rb.velocity;
        // The angle comes from the velocity, so (3, 3) gives 45 degrees and the sprite points
        // along its flight path.
        float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    void OnCollisionEnter2D(Collision2D col)
    {   
        if (!_hit_obstacle && col.collider.GetComponent<DwarfOutfitter>() != null)
        {
            // _rb is only set in Start, so a collision before Start has run is ignored.
            if (_rb == null) {
                return;
            }
            _rb.velocity = Vector2.zero;
            _rb.isKinematic = true;
            _animator.Play("arrow_shaft", 0);
            gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");
            DwarfOutfitter body = col.collider.GetComponent<DwarfOutfitter>();

            _renderer.sortingLayerID = SortingLayer.NameToID("Char " + body.GetDrawingLayer());
            // A contact more than 0.05 below the helmet position goes to the shoulder: with the
            // helmet at 1.0, a contact at 0.9 is below 0.95 and attaches to shoulderPoint.
            // Parenting makes the arrow follow the dwarf.
            if (col.GetContact(0).point.y < col.collider.GetComponent<DwarfCombat>().GetCurrentHelmetPosition() - 0.05f) {
                transform.parent = col.collider.transform.Find("dwarf_body/shoulderPoint");
            }
            else {
                transform.parent = col.collider.transform.Find("dwarf_body/dwarf_helmet");
                isStuckInHelmet = true;
            }
            
            col.collider.GetComponent<DwarfCombat>().OnProjectileCollision(gameObject);
            _hit_obstacle = true;

            if (_activePS != null) {
                _activePS.Stop();
            }
        }
    }

    IEnumerator DestroyDelayed(float delaySeconds) {
        yield return new WaitForSeconds(delaySeconds);
        // Only an arrow still in flight is removed; one that has landed or stuck stays.
        if (!_hit_obstacle) {
            DestroyGracefully();
        }
    }

	public override void DestroyGracefully() 
    {
        if (_activePS != null) {
            _activePS.Stop();
            // Detaching lets the particles already emitted finish instead of vanishing with the
            // arrow.
            _activePS.gameObject.transform.parent = null;
        }
		Destroy(gameObject);
	}

}
