// Stand-in for the Unity engine: scene loading. sceneBuilder is the host's side, as the editor holds the scenes.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
}

public static class SceneManager
{
    public static Action<int> sceneBuilder;
    private static int pending = -1;
    private static Scene activeScene;

    // Loads at the start of the next frame; the DontDestroyOnLoad objects stay.
    public static void LoadScene(int sceneBuildIndex)
    {
        pending = sceneBuildIndex;
    }

    public static Scene GetActiveScene() => activeScene;

    internal static void LoadPending()
    {
        if (pending < 0)
        {
            return;
        }

        Engine.objects.Where(go => !go.keepOnLoad).ToList().ForEach(Object.Destroy);
        activeScene = new Scene { buildIndex = pending };
        pending = -1;
        sceneBuilder(activeScene.buildIndex);
        Engine.Wake();
    }
}
