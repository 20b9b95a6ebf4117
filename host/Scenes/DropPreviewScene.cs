// Scene 5 of the game (the rarity preview), built in code for the stand-in: the objects, names and inspector
// references its scripts look up. ItemDropBehaviourTest plays the six rarity effects in turn and announces them.
using UnityEngine;

public static class DropPreviewScene
{
    public static void Build()
    {
        BattleScene.MainCamera();
        BattleScene.Manager();
        GameObject preview = new GameObject("ItemDropPreview");
        Prefabs.RarityEffects(preview.transform);
        preview.AddComponent<ItemDropBehaviourTest>();
    }
}
