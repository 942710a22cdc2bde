// Stand-in for the anti-cheat plug-in's ObscuredCheatingDetector: once started, the first obscured
// value found changed in memory calls the given callback. Written from the game's single call,
// StartDetection(callback).
using System;

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        static Action callback;

        public static void StartDetection(Action callback) => ObscuredCheatingDetector.callback = callback;

        /// <summary>Reported by obscured types; calls the callback once, if detection is running.</summary>
        internal static void Detected()
        {
            Action c = callback;
            callback = null;
            c?.Invoke();
        }
    }
}
