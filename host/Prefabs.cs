// The prefabs of the game, built in code for the stand-in (the editor's prefab files are not written): those the
// scripts load through Resources, the fighters and the battle announcement the scenes reference, and the project's
// layer collision matrix. Art is blank: renderers and animators hold no sprites or clips unless a script reads them.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

public static class Prefabs
{
    public static GameObject Dwarf, Orc, Announcement;

    public static void Register()
    {
        CollisionMatrix();
        Dwarf = Fighter("Dwarf", "Player", "Player");
        Orc = Fighter("Orc", "Enemy", "Enemy");
        Announcement = Engine.NewPrefab("BattleAnnouncement");
        Announcement.AddComponent<TextMeshPro>();
        Announcement.AddComponent<BattleAnnouncement>();

        GameObject arrow = Projectile("Arrow", 0.1f, 1f, false);
        ArrowBehaviour arrowBehaviour = arrow.AddComponent<ArrowBehaviour>();
        (arrowBehaviour.poisonPS, arrowBehaviour.firePS, arrowBehaviour.icePS) = Trails(arrow);
        Resources.Register("Combat/Prefabs/Arrow", arrow);

        GameObject piercingArrow = Projectile("PiercingArrow", 0.1f, 0f, true);
        PiercingArrowBehaviour piercing = piercingArrow.AddComponent<PiercingArrowBehaviour>();
        (piercing.poisonPS, piercing.firePS, piercing.icePS) = Trails(piercingArrow);
        Resources.Register("Combat/Prefabs/PiercingArrow", piercingArrow);

        GameObject fireball = Projectile("Fireball", 0.1f, 0f, false);
        fireball.AddComponent<StraightProjectileBehaviour>();
        Resources.Register("Combat/Prefabs/Fireball", fireball);

        GameObject phoenix = Projectile("Phoenix", 0.1f, 0f, true);
        phoenix.AddComponent<PiercingProjectileBehaviour>();
        Resources.Register("Combat/Prefabs/Phoenix", phoenix);

        GameObject axe = Projectile("ThrowingAxe", 0.1f, 0f, false);
        GameObject throwEffect = Child("ThrowEffect", axe);
        ThrowingAxeBehaviour axeBehaviour = axe.AddComponent<ThrowingAxeBehaviour>();
        axeBehaviour._rendererThrowEffect = throwEffect.AddComponent<SpriteRenderer>();
        axeBehaviour._animatorThrowEffect = throwEffect.AddComponent<Animator>();
        Resources.Register("Combat/Prefabs/ThrowingAxe", axe);

        GameObject healOrb = Engine.NewPrefab("HealOrb");
        healOrb.AddComponent<SpriteRenderer>();
        healOrb.AddComponent<Animator>();
        healOrb.AddComponent<HealProjectileBehaviour>();
        Resources.Register("Combat/Prefabs/HealOrb", healOrb);

        GameObject itemDrop = Engine.NewPrefab("ItemDrop");
        RarityEffects(itemDrop.transform);
        itemDrop.AddComponent<ItemDropBehaviour>();
        Resources.Register("Combat/Prefabs/ItemDrop", itemDrop);

        GameObject specialEffect = Engine.NewPrefab("SpecialEffect");
        specialEffect.AddComponent<SpriteRenderer>();
        // the clips whose length is how long an effect without a set time lives
        specialEffect.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { "lightning", "meteor", "ice_spike", "pyromaniac", "inspire", "last_prayer" }
                .Select(name => new AnimationClip { name = name, length = 1f }).ToArray()
        };
        specialEffect.AddComponent<FadingScript>();
        specialEffect.AddComponent<SpecialEffectBehavior>();
        Resources.Register("Prefabs/SpecialEffect", specialEffect);

        GameObject popup = Engine.NewPrefab("NumberPopupLeft");
        popup.AddComponent<TextMeshPro>();
        popup.AddComponent<NumberPopup>();
        Resources.Register("Prefabs/NumberPopupLeft", popup);
    }

    // Sets an inspector field, private [SerializeField] ones too, as the editor's scene and prefab files do.
    public static void Inspect(object component, string field, object value)
    {
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(component, value);
    }

    // The six rarity particle systems of a dropped item (and of the rarity preview).
    public static void RarityEffects(Transform parent)
    {
        foreach (string rarity in new[] { "Normal", "Good", "Rare", "Epic", "Legendary", "Mythic" })
            Child(rarity + "PS", parent.gameObject).AddComponent<ParticleSystem>();
    }

    // Each side's fighters collide with the other side and its projectiles; nothing else touches.
    static void CollisionMatrix()
    {
        string[] layers = { "Default", "Player", "Enemy", "ArrowPlayer", "ArrowEnemy", "HealEnemy", "IgnoreCollision" };
        foreach (string a in layers)
            foreach (string b in layers)
                Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(a), LayerMask.NameToLayer(b));
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"), false);
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ArrowPlayer"), LayerMask.NameToLayer("Enemy"), false);
        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("ArrowEnemy"), LayerMask.NameToLayer("Player"), false);
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    // A child with the animator and sprite renderer of a body part or effect.
    static GameObject Animated(string name, GameObject parent)
    {
        GameObject child = Child(name, parent);
        child.AddComponent<SpriteRenderer>();
        child.AddComponent<Animator>();
        return child;
    }

    // A player's projectile (the scripts switch enemy ones to ArrowEnemy) with its body and box.
    static GameObject Projectile(string name, float mass, float gravityScale, bool trigger)
    {
        GameObject projectile = Engine.NewPrefab(name);
        projectile.layer = LayerMask.NameToLayer("ArrowPlayer");
        Rigidbody2D body = projectile.AddComponent<Rigidbody2D>();
        body.mass = mass;
        body.gravityScale = gravityScale;
        BoxCollider2D box = projectile.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.2f, 0.05f);
        box.isTrigger = trigger;
        projectile.AddComponent<SpriteRenderer>();
        projectile.AddComponent<Animator>();
        return projectile;
    }

    // The poison, fire and ice trails of an arrow, off until its passive turns one on; a dropped trail goes in 5 s.
    static (ParticleSystem, ParticleSystem, ParticleSystem) Trails(GameObject arrow)
    {
        ParticleSystem[] trails = new[] { "PoisonPS", "FirePS", "IcePS" }.Select(name =>
        {
            GameObject trail = Child(name, arrow);
            trail.SetActive(false);
            trail.AddComponent<DestroyMe>();
            return trail.AddComponent<ParticleSystem>();
        }).ToArray();
        return (trails[0], trails[1], trails[2]);
    }

    // A dwarf or an orc: the scripts dress it from its Dwarf data (DwarfOutfitter finds its parts by name).
    static GameObject Fighter(string name, string tag, string layer)
    {
        GameObject fighter = Engine.NewPrefab(name);
        fighter.tag = tag;
        fighter.layer = LayerMask.NameToLayer(layer);
        fighter.AddComponent<Rigidbody2D>();
        BoxCollider2D box = fighter.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.3f, 0.5f);
        box.offset = new Vector2(0f, -0.05f);
        fighter.AddComponent<AudioSource>();

        GameObject body = Animated("dwarf_body", fighter);
        Animated("dwarf_face", body);
        GameObject helmet = Animated("dwarf_helmet", body);
        Animated("dwarf_shoulder", body);
        GameObject shoulderPoint = Child("shoulderPoint", body);
        GameObject offhandPoint = Child("offhandPoint", body);
        GameObject shoulder = Child("Shoulder", body);
        Animated("dwarf_hand_main", shoulder);
        Animated("dwarf_weapon_mainhand", shoulder);
        GameObject offhand = Child("Offhand", body);
        Animated("dwarf_offhand", offhand);
        Animated("dwarf_weapon_offhand", offhand);
        Animated("dwarf_shield", offhand);
        BodyAnimation animation = body.AddComponent<BodyAnimation>();
        animation.ShoulderPoint = shoulderPoint;
        animation.Shoulder = shoulder;
        animation.Helmet = helmet;
        animation.OffhandPoint = offhandPoint;
        animation.Offhand = offhand;

        foreach (string effect in new[] { "HitEffect", "AttackEffect", "HealEffect", "UltimateEffect", "BurnEffect", "FreezeEffect", "ShockEffect", "ChargeEffect" })
        {
            GameObject effectObject = Animated(effect, fighter);
            if (effect == "UltimateEffect" || effect == "BurnEffect") effectObject.AddComponent<FadingScript>();
        }
        GameObject poison = Child("PoisonEffect", fighter);
        ParticleSystem poisonEffect = poison.AddComponent<ParticleSystem>();
        poison.AddComponent<ParticleSystemRenderer>();

        DwarfStats stats = fighter.AddComponent<DwarfStats>();
        DwarfOutfitter outfitter = fighter.AddComponent<DwarfOutfitter>();
        Inspect(outfitter, "flashMaterial", new Material());
        Inspect(outfitter, "poisonEffectPS", poisonEffect);
        fighter.AddComponent<DwarfCombat>();

        DwarfSettings settings = fighter.AddComponent<DwarfSettings>();
        settings.HealthBar = Bar("HealthBar", fighter);
        settings.HealthBar.AddComponent<HealthBar>().characterStats = stats;
        settings.ManaBar = Bar("ManaBar", fighter);
        settings.ManaBar.AddComponent<ManaBar>().characterStats = stats;
        settings.IndicatorHealth = Animated("IndicatorHealth", fighter);
        settings.IndicatorHealth.AddComponent<IndicatorHealth>().characterStats = stats;
        settings.IndicatorMana = Animated("IndicatorMana", fighter);
        settings.IndicatorMana.AddComponent<IndicatorMana>().characterStats = stats;
        return fighter;
    }

    // A health or mana bar above a fighter, hidden unless the setting shows it: "Bar" scales, "Bar/BarSprite" is coloured.
    static GameObject Bar(string name, GameObject fighter)
    {
        GameObject bar = Child(name, fighter);
        bar.SetActive(false);
        Child("BarSprite", Child("Bar", bar)).AddComponent<SpriteRenderer>();
        return bar;
    }
}
