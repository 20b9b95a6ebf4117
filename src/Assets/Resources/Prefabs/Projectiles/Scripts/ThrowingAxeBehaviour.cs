/*
 * Drives a spinning throwing axe that spins while flying. On hitting a dwarf it stops, sticks at a
 * random angle in the shoulder or helmet, hides its throw effect and reports a hit carrying the
 * shooter's ultimate damage and a Staggered debuff. The damage container is built in Start, or on
 * the first collision if that comes earlier, so combatOrigin must be assigned by then.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThrowingAxeBehaviour : Projectile
{
    private Rigidbody2D _rb;
	private Animator _animatorAxe;
	public Animator _animatorThrowEffect;
    public SpriteRenderer _rendererThrowEffect;
    private SpriteRenderer _renderer;
    private DamageAndEffectContainer _attackEffects;
    private bool _hit_obstacle;
    
    void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
        _animatorAxe = GetComponent<Animator>();
        _hit_obstacle = false;
        _renderer = GetComponent<SpriteRenderer>();
        projectileType = ProjectileType.ThrowingAxe;
    }

    void Start()
    {
        InitAttackEffects();
    }

    /// <summary>
    /// The impact force is the shooter's impact force with x scaled by 1.5: (20, 5) becomes (30,
    /// 5), then (-30, 5) on the ArrowPlayer layer.
    /// </summary>
    private void InitAttackEffects()
    {
        DwarfStats stats = combatOrigin.dwarfStats;
        _attackEffects = new DamageAndEffectContainer();
        _attackEffects.dmg = stats.getUltimateAmount();
        _attackEffects.crit = stats.isCriticalHit();
        _attackEffects.attacker = combatOrigin;
        _attackEffects.damageType = DamageAndEffectContainer.DamageType.Normal;
        _attackEffects.debuffs.Add(StatusHandler.Debuff.Staggered, new List<float>{1.0f, 20.0f});

        Vector2 force = stats.getImpactForce();
        force.x *= 1.5f;
        if (gameObject.layer == LayerMask.NameToLayer("ArrowPlayer")) {
            force.x *= -1.0f;
        }
        _attackEffects.impactForce = force;
    }

    // Update is called once per frame
    void Update()
    {
        if (!_hit_obstacle) {
            float sign = Mathf.Sign(_rb.velocity.x);
            // Spins at 730 degrees per second, clockwise while moving right and counterclockwise
            // while moving left.
            transform.Rotate(Vector3.forward * -730 * sign * Time.deltaTime);
        }
    }

	public override DamageAndEffectContainer GetDamageAndEffects()
    {
        return _attackEffects;
    }


    void OnCollisionEnter2D(Collision2D col)
    {   
        // Builds the container here when a collision arrives before Start has built it.
        if (_attackEffects == null) {
            InitAttackEffects();
        }
        if (!_hit_obstacle && col.collider.GetComponent<DwarfOutfitter>() != null)
        {
            if (_rb == null) {
                return;
            }
            _rb.velocity = Vector2.zero;
            // The int overload excludes 170, so the stuck axe ends at an angle between -169 and
            // -10 degrees.
            _rb.SetRotation(-Random.Range(10, 170));
            _rb.isKinematic = true;
            _animatorAxe.Play("axe_stuck", 0);
			_rendererThrowEffect.enabled = false;
			_animatorThrowEffect.enabled = false;
            gameObject.layer = LayerMask.NameToLayer("IgnoreCollision");
            DwarfOutfitter body = col.collider.GetComponent<DwarfOutfitter>();
            
            _renderer.sortingLayerID = SortingLayer.NameToID("Char " + body.GetDrawingLayer());
            // A contact below the helmet position minus 0.05 attaches to the shoulder; any other
            // contact attaches to the helmet and sets isStuckInHelmet.
            if (col.GetContact(0).point.y < col.collider.GetComponent<DwarfCombat>().GetCurrentHelmetPosition() - 0.05f) {
                transform.parent = col.collider.transform.Find("dwarf_body/shoulderPoint");
            }
            else {
                transform.parent = col.collider.transform.Find("dwarf_body/dwarf_helmet");
                isStuckInHelmet = true;
            }
            
            col.collider.GetComponent<DwarfCombat>().OnProjectileCollision(gameObject);
            _hit_obstacle = true;
        }
    }
}
