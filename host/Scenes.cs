// The scene set-ups that Unity would load from the game's scenes, written in code from blank
// placeholders: the objects, the project's components, their inspector values, tags and colliders.
using UnityEngine;
using static Build;

static partial class Scenes
{
    internal static void Register()
    {
        Engine.Scenes[0] = Preloading;
        Engine.Scenes[1] = Menu;
        Engine.Scenes[2] = Run;
    }

    /// <summary>Scene 0: Preloader decodes the saved progress and opens the menu; both it and Adss keep themselves across scenes.</summary>
    static void Preloading()
    {
        Obj("Preloader").AddComponent<Preloader>();
        Obj("Adss").AddComponent<Adss>();
    }
}
