// Small working replacements for outside code the scripts use (not that code itself):
// Unity Standard Assets' CrossPlatformInputManager, read from the stand-in's Input buttons, and
// Initiate's scene fade, which loads the named scene (the fade's colour and speed are the
// renderer's part).
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButton(string name) => Input.GetButton(name);
        public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
    }
}

public static class Initiate
{
    public static void Fade(string scene, Color col, float multiplier) => SceneManager.LoadScene(scene);
}
