// Stand-in for Unity's ad service (UnityEngine.Advertisements): no video is played. Show reports the
// result held in Advertisement.result, Finished unless a test sets another, to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>Set by tests only.</summary>
        public static ShowResult result = ShowResult.Finished;
        /// <summary>Set by tests only: no video is ready.</summary>
        public static bool noFill;

        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady() => initialized && !noFill;

        public static void Show(string placementId, ShowOptions options)
        {
            Engine.Print($"Ad shown: {placementId} ({result})");
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            initialized = noFill = false;
            result = ShowResult.Finished;
        }
    }
}
