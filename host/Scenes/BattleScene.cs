// Scene 1 of the game (the battle), built in code for the stand-in: the objects, names and inspector references its
// scripts look up. The dwarves and orcs are spawned by DeployDwarfs and DeployOrcs from MainManager's lists.
using TMPro;
using UnityEngine;

public static class BattleScene
{
    public static void Build()
    {
        GameObject camera = MainCamera();
        CameraRunner cameraRunner = camera.AddComponent<CameraRunner>();
        GameObject victoryEffect = new GameObject("VictoryEffect");
        victoryEffect.transform.SetParent(camera.transform);
        victoryEffect.AddComponent<TextMeshPro>().text = "Victory!";
        victoryEffect.SetActive(false);
        Manager().victoryEffect = victoryEffect;

        TeamManager dwarfs = Team("Dwarfs", true);
        dwarfs.cameraRunner = cameraRunner;
        dwarfs.gameObject.AddComponent<DeployDwarfs>().DwarfPrefab = Prefabs.Dwarf;
        TeamManager orcs = Team("Orcs", false);
        orcs.gameObject.AddComponent<DeployOrcs>().OrcPrefab = Prefabs.Orc;

        GameObject background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();
        BGLoader loader = background.AddComponent<BGLoader>();
        loader.bgName = "valley";
        GameObject leaves = new GameObject("Leaves");
        leaves.transform.SetParent(background.transform);
        loader.leafParticleSystem = leaves.AddComponent<ParticleSystem>();
        Parallax parallax = background.AddComponent<Parallax>();
        parallax.cam = camera;
        parallax.parallaxEffect = 0.5f;
    }

    // The camera the announcements rise from (also in the rarity preview).
    public static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    public static BattleManager Manager()
    {
        BattleManager battleManager = new GameObject("BattleManager").AddComponent<BattleManager>();
        Prefabs.Inspect(battleManager, "battleAnnouncement", Prefabs.Announcement.transform);
        return battleManager;
    }

    // A side of the battle and its health bar (TeamHealthbar scales the child "Bar").
    static TeamManager Team(string name, bool isPlayer)
    {
        TeamManager team = new GameObject(name).AddComponent<TeamManager>();
        team.IsPlayer = isPlayer;
        GameObject healthbar = new GameObject(name + "Healthbar");
        new GameObject("Bar").transform.SetParent(healthbar.transform);
        healthbar.AddComponent<TeamHealthbar>().teamManager = team;
        return team;
    }
}
