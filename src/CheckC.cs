using UnityEngine;
using CodeStage.AntiCheat.Detectors;

public class CheckC : MonoBehaviour {
    private bool injectionDetected;

    void Start() {
        // Detection starts once in Start; the callback sets injectionDetected.
        InjectionDetector.StartDetection(OnInjectionDetected);
    }

    void OnInjectionDetected() {
        injectionDetected = true;
    }
}
