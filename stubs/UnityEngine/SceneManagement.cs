// Plain stand-in for the Unity engine's scene loading (no Unity engine runs on these machines).
// The host registers the builder that makes each scene's objects, as the editor would hold them.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene _active;

        /// <summary>Makes the objects of the named scene; registered by the host.</summary>
        public static Action<string> sceneBuilder;

        public static Scene GetActiveScene() => _active;

        /// <summary>Destroys the current scene's objects, builds the named one and wakes it.</summary>
        public static void LoadScene(string name)
        {
            Engine.UnloadScene();
            _active = new Scene { name = name };
            Engine.BeginLoad();
            try
            {
                sceneBuilder?.Invoke(name);
            }
            finally
            {
                Engine.EndLoad();
            }
        }
    }
}
