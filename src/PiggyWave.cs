using UnityEngine;

public class PiggyWave : MonoBehaviour
{
    private const float TwoPI = Mathf.PI * 2;
    private float domainTime;
    private Vector3 wave;

    private float frequency = 10f;
    private float amplitude = 1f;
    public float targetFreq = 3f;
    public float targetAmpl = 1f;

    // speed of change
    private float amplSpeed = 0.005f;
    private float freqSpeed = 0.1f;

    //Is game playing
    [HideInInspector]
    public bool DoWave = true;

    // Use this for initialization
    private void Start()
    {
        wave = transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        if (DoWave)
        {

            // Wrapping the phase at 2π keeps float precision over long sessions.
            domainTime = (domainTime + frequency * Time.deltaTime) % TwoPI;

            //Changed values for start and End Waves 
            frequency = Mathf.MoveTowards(frequency, targetFreq, freqSpeed);
            amplitude = Mathf.MoveTowards(amplitude, targetAmpl, amplSpeed);

            // Absolute position: x fixed at -0.6, y swinging within ±amplitude around 0.
            wave = new Vector3(-0.6f, Mathf.Cos(domainTime) * amplitude, 0);
            transform.position = wave;
        }
    }
}
