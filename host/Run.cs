using static Build;

static partial class Scenes
{
    /// <summary>Scene 2, the run.</summary>
    static void Run()
    {
    }
}
