using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh, as `dotnet run` does, and plays commands through the start's Player.
public class Play
{
    public readonly StringWriter Screen = new StringWriter();
    public readonly Player Player;

    /// <summary>
    /// Unless keepSaves is set, the save folder is deleted, so each Play begins a new clan.
    /// </summary>
    public Play(int scene = 0, bool keepSaves = false)
    {
        if (!keepSaves)
        {
            string folder = Path.Combine(Path.GetTempPath(), "dwarfheim-tests");
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Environment.SetEnvironmentVariable("DWARFHEIM_DATA", folder);
        }
        // Every singleton is cleared so that Game.Start builds new ones and no state leaks between
        // tests.
        Engine.Reset();
        ItemDatabase.Instance = null;
        ArtifactDatabase.Instance = null;
        EnemyDatabase.Instance = null;
        DwarfHelpers.Instance = null;
        MainManager.Instance = null;
        SaveDataManager.Instance = null;
        SoundManager.Instance = null;
        BattleManager.Instance = null;
        Application.quitRequested = false;
        Player = new Player(Screen);
        Game.Start(scene);
        Player.Run("wait 0.1");
    }

    // Runs the commands and returns what the screen printed for them.
    public string Run(params string[] commands)
    {
        // The buffer is cleared so that Run returns only what these commands printed.
        Screen.GetStringBuilder().Clear();
        foreach (string command in commands) Player.Run(command);
        return Screen.ToString();
    }
}
