// Scene 0 of the game (the main menu), built in code for the stand-in: the objects, names and inspector references
// its scripts look up. The game has no menu script: the scene's buttons start a new clan, continue or quit.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MenuScene
{
    public static void Build()
    {
        GameObject patchNotes = Ui.Object("PatchNotes", null);
        patchNotes.AddComponent<PatchNotes>().patchNoteText = Ui.Text("PatchNotesText", patchNotes.transform);

        Ui.Button("Glory", null, "Glory", () => NewClan("Glory"));
        Ui.Button("Death", null, "Death", () => NewClan("Death"));
        Ui.Button("Continue", null, "Continue", () =>
        {
            if (SaveDataManager.Instance.LoadProgress())
            {
                SceneManager.LoadScene(3);
            }
        });
        Ui.Button("Exit", null, "Exit", Application.Quit);
    }

    static void NewClan(string mode)
    {
        SaveDataManager.Instance.SetModeForClan(mode);
        MainManager.Instance.Reset();
        SceneManager.LoadScene(3);
    }
}
