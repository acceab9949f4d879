/*
 * Draws a jittering beam between two cathode transforms using a LineRenderer with waveResolution +
 * 1 points, recomputed every frame.
 */
using UnityEngine;

public class MicrowaveRenderer : MonoBehaviour
{
    public LineRenderer lineRenderer;

    public Transform catodoIzq, catodoDer;

    public AnimationCurve rayDeployCurve;

    public float noise1Amplitude, noise1Frecuency, noise2Amplitude, noise2Frecuency;

    public int waveResolution = 2;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.numPositions = waveResolution + 1;

        lineRenderer.widthMultiplier = 0.3f;
    }

    void Update()
    {
        // Each frame this overwrites any inspector value with Perlin noise scaled to 0–50, so the
        // fast layer's frequency keeps wandering.
        noise2Frecuency = Mathf.PerlinNoise(Time.time, Time.time) * 50;

        for (int i = 0; i <= waveResolution; i++)
        {
            // Point i sits at fraction i/waveResolution along the straight line; with resolution 2
            // that gives 0, 0.5 and 1.
            Vector3 basePosition = Vector3.Lerp(catodoIzq.position, catodoDer.position, i / (float)waveResolution);

            Vector3 noiseVector = transform.TransformDirection(new Vector3(Mathf.PerlinNoise(Time.time * 2 + i * noise1Frecuency, 0) - 0.5f, Mathf.PerlinNoise(0, Time.time * 2 + i * noise1Frecuency) - 0.5f, 0));

            Vector3 noiseVector2 = transform.TransformDirection(new Vector3(Mathf.PerlinNoise(Time.time * noise2Frecuency + i * noise2Frecuency, 0) - 0.5f, Mathf.PerlinNoise(0, Time.time * noise2Frecuency + i * noise2Frecuency) - 0.5f, 0));

            // Two Perlin offsets, centred by subtracting 0.5, are scaled by their amplitudes and
            // by rayDeployCurve at the same fraction, so the curve shapes how far the jitter
            // reaches along the beam.
            lineRenderer.SetPosition(i, basePosition + noiseVector * noise1Amplitude * rayDeployCurve.Evaluate(i / (float)waveResolution) + noiseVector2 * noise2Amplitude * rayDeployCurve.Evaluate(i / (float)waveResolution));
        }
    }
}
