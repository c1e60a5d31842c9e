// Plain stand-in for the Anti-Cheat Toolkit's injection detector (cannot be had here): it never
// detects an injection.
using System;

namespace CodeStage.AntiCheat.Detectors {
    public static class InjectionDetector {
        public static void StartDetection(Action callback) { }
    }
}
