// Stand-in for the Unity engine's UI, scene management and Cinemachine's virtual camera (not
// those packages themselves): they keep the values scripts give them; a loaded scene starts empty
// because scene files are not part of the project.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }
    public class VerticalLayoutGroup : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        /// <summary>At the end of the frame the current scene's objects go and that scene is active.</summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public Transform Follow;
    }
}
