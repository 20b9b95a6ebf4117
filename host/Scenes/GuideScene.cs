// Scene 6 of the game (the guide, opened over the camp with ESC), built in code for the stand-in: the objects, names
// and inspector references its scripts look up. No script of the game is in it: a placeholder text and a close button.
using UnityEngine.SceneManagement;

public static class GuideScene
{
    public static void Build()
    {
        Ui.Text("Guide", null, "Guide: buy gear and recruit dwarves at the camp, then choose a battle. R rerolls, D opens the inventory.");
        Ui.Button("CloseGuide", null, "Close", () => SceneManager.UnloadSceneAsync(6));
    }
}
