//Stand-in for Unity's scene loading (UnityEngine.SceneManagement)
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    //Builds scene 0; set by the host
    public static Action buildScene;

    /// <summary>
    /// Index ignored here, unlike Unity.
    /// </summary>
    public static void LoadScene(int sceneBuildIndex)
    {
        foreach (var o in GameObject.scene.ToArray())
        {
            Object.Destroy(o);
        }
        buildScene();
    }
}
