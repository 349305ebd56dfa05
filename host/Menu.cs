using UnityEngine;
using static Build;

static partial class Scenes
{
    /// <summary>Scene 1, the menu.</summary>
    static void Menu()
    {
        GameObject cam = Obj("Main Camera", 0, 0, tag: "MainCamera");
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        Retry retry = Obj("Retry").AddComponent<Retry>();
        retry.cam = cam;
        Obj("Play", 0, -2, tag: "Retry").Box(2, 1);
        Fill(retry, "cancel", "storeChaScene");
    }
}
