/*
 * Sets the CanvasScaler's match mode once in Awake, from the screen-to-reference ratio on each
 * axis.
 */
using UnityEngine;

public class CanvasAutoScaler : MonoBehaviour
{
    void Awake()
    {
        UnityEngine.UI.CanvasScaler scaler = GetComponent<UnityEngine.UI.CanvasScaler>();

        float logWidth = Screen.width / scaler.referenceResolution.x;
        float logHeight = Screen.height / scaler.referenceResolution.y;

        // A relatively wider screen matches height (1), else width (0): 2560x1080 against
        // 1920x1080 gives 1.33 > 1, so 1.
        scaler.matchWidthOrHeight = logWidth > logHeight ? 1 : 0;
    }
}
