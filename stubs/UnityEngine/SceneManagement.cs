// Stand-in for the Unity engine: scenes by build index, which play/ registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene { public int buildIndex; }

public static class SceneManager
{
    public static readonly Dictionary<int, Action> scenes = new();
    static int active;

    public static Scene GetActiveScene() => new Scene { buildIndex = active };

    public static void LoadScene(int sceneBuildIndex)
    {
        foreach (var g in GameObject.scene) g.live = false;
        GameObject.scene.Clear();
        scenes[active = sceneBuildIndex]();
    }
}
