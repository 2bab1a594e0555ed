// A stand-in for Unity's scene management: a scene is its build index and the objects in it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public class Scene
{
    internal readonly List<GameObject> objects = new List<GameObject>();
    public int buildIndex { get; internal set; }
    public string name => Engine.scenes[buildIndex];
}

public static class SceneManager
{
    static Scene active;
    public static event Action<Scene> sceneLoaded;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(Engine.scenes, sceneName));

    /// <summary>
    /// Drops the old scene's objects and makes the new scene active; sceneLoaded puts its objects in.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex)
    {
        active = new Scene { buildIndex = sceneBuildIndex };
        sceneLoaded?.Invoke(active);
    }
}
