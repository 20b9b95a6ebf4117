// The start of the game (the part of Unity's player that loads the build): creates the managers that live through
// every scene, registers the scenes and prefabs built in code and opens the first scene.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public static void Start(int scene)
    {
        Engine.Build(() =>
        {
            GameObject managers = new GameObject("Managers");
            managers.AddComponent<ItemDatabase>();
            managers.AddComponent<ArtifactDatabase>();
            managers.AddComponent<EnemyDatabase>();
            managers.AddComponent<DwarfHelpers>();
            managers.AddComponent<MainManager>();
            managers.AddComponent<SaveDataManager>();
            managers.AddComponent<SoundManager>();
        });
        Engine.Build(Prefabs.Register);
        SceneManager.Register(0, MenuScene.Build);
        SceneManager.Register(1, BattleScene.Build);
        SceneManager.Register(2, InventoryScene.Build);
        SceneManager.Register(3, CampScene.Build);
        SceneManager.Register(4, ResultsScene.Build);
        SceneManager.Register(5, DropPreviewScene.Build);
        SceneManager.Register(6, GuideScene.Build);
        SceneManager.LoadScene(scene);
    }
}
