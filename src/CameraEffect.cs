/*
 * Shakes the main camera's position briefly through a DOTween tween; GameManager.GameOver triggers
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class CameraEffect : MonoBehaviour {

    GameObject bird;
    Transform birdTransform;
    // Use this for initialization
    void Start()
    {
        
    }
    public void ShakeCamera()
    {
        transform.DOShakePosition(0.05f, 0.1f, 0);
    }
}
