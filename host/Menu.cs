using static Build;

static partial class Scenes
{
    /// <summary>Scene 1, the menu.</summary>
    static void Menu()
    {
    }
}
