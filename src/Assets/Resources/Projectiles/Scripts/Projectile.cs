/*
 * Base for the projectile behaviours. It carries the shooter, the projectile type and the
 * helmet-stuck flag, and gives default hit data and removal that subclasses override.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public enum ProjectileType
    {
        Arrow, PiercingArrow, Fireball, Phoenix, HealOrb, ThrowingAxe, StaggeringShot
    }

    public DwarfCombat combatOrigin;
    public bool isStuckInHelmet;
    public ProjectileType projectileType;

    public virtual DamageAndEffectContainer GetDamageAndEffects()
    {
        DwarfStats stats = combatOrigin.dwarfStats;
        // The default builds a fresh container on every call from the shooter's current stats.
        return new DamageAndEffectContainer(stats.isCriticalHit(), stats.getBaseAttackAmount(), stats.getImpactForce()) {attacker = combatOrigin};
    }

    public virtual void DestroyGracefully() 
    {
		Destroy(gameObject);
	}

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
