using UnityEngine;
using CodeStage.AntiCheat.Detectors;

public class CheckC : MonoBehaviour {
    private bool c;

    void Start() {
        // Detection starts once in Start; the callback marks c as tampered.
        InjectionDetector.StartDetection(OnInjectionDetected);
    }

    void OnInjectionDetected() {
        c = true;
    }
}
