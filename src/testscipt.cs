/*
 * Flickers a light found by name, moving its intensity between minIntensity and maxIntensity with
 * Perlin noise.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class testscipt : MonoBehaviour
{
    private float random;
    private Light targetLight;
    public float minIntensity = 0.25f;
    public float maxIntensity = 0.5f;

    void Start()
    {
        targetLight = GameObject.Find("Spotlight1").GetComponent<Light>();
        // Unparented so that it keeps its world position regardless of its former parent.
        targetLight.transform.parent = null;
        random = Random.Range(0f, 65535.0f);
    }

    void Update()
    {
        float noiseValue = Mathf.PerlinNoise(random, Time.time);
        targetLight.intensity = Mathf.Lerp(minIntensity, maxIntensity, noiseValue);
    }
}
