/*
 * Makes each room's light flicker every frame with Perlin noise around that room's base intensity.
 * It also fires a lightning particle effect at random, which jumps the global light to a high
 * intensity and then fades it back to zero. Start fills in any unset references by tag or by name,
 * and Update relies on them. Update then runs the room flicker, the lightning trigger and the
 * fade, in that order. Lights can also be switched on or off by object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightMaster : MonoBehaviour
{
    public Light globalLight;
    public GameObject[] allLights;
    public GameObject lightningObj;
    public GameObject[] allRooms;
    public float energyLevel = 1; 
    public float minIntensity = 0.25f;
    public float maxIntensity = 0.5f;
    public float intensityRange = 2;
    public float lightningChance = 0.1f;

    public float lightningMinIntensity = 2;
    public float lightningMaxIntensity = 4;
    public float lightningMinRest = 3; //3 sec
    
    private float random;
    private ParticleSystem lightningParticles;
    private bool isPlayingLightning = false;
    private float lastLightningTime;
    private paranoi playerParanoi;
    void Start()
    {
		if (allLights == null || allLights.Length < 1) {
			allLights = GameObject.FindGameObjectsWithTag ("indoorlight");
			Debug.Log ("found " + allLights.Length + " indoor light");
		}

		// Rooms are always collected by tag here, even when some were assigned in the Inspector.
		allRooms = GameObject.FindGameObjectsWithTag("room_trigger");

		// if no main light assigned, find by name
		if (globalLight == null)
        {
            globalLight = GameObject.Find("Global Light").GetComponent<Light>();
        }

        if (lightningObj == null)
        {
            lightningObj = GameObject.Find("ETF_M_Thunder");
            lastLightningTime = Time.time;
        }

        if (lightningObj != null)
        {
            lightningParticles = lightningObj.GetComponent<ParticleSystem>();
        }

        if (playerParanoi == null)
        {
            playerParanoi = GameObject.Find("protagonista").GetComponent<paranoi>();
        }

        // One offset shared by every room, so all rooms read the same noise value in a given frame
        // and flicker together.
        random = Random.Range(0f, 65535.0f);
    }

    void Update()
    {
		
        foreach (GameObject obj in allRooms) {
			roomInfo info = obj.GetComponent<roomInfo> ();
			if (info == null || info.roomLight == null) {
				continue;
			} else {
				GameObject room_light = info.roomLight;
				float noiseValue = Mathf.PerlinNoise (random, Time.time);

				// The base intensity is spread by half of intensityRange to each side and then
				// scaled. Example: lightIntensity 1 and range 2 give a span from 0 to 2, so noise
				// 0.5 gives 1, times energyLevel 1.
				float intensity = Mathf.Lerp (info.lightIntensity - (intensityRange / 2), info.lightIntensity + (intensityRange / 2), noiseValue) * energyLevel;
				room_light.GetComponent<Light> ().intensity = intensity;
			}
		}

        // A new strike is considered only after the previous particle effect has stopped.
        if (lightningParticles && !lightningParticles.isPlaying)
        {
            // This roll happens once per frame, so strikes come more often at higher frame rates.
            if(Random.value < lightningChance)
            {
                // With the default of 3, strikes are at least 3 seconds apart.
                if(lightningMinRest < Time.time - lastLightningTime)
                {
                    // lightning strikes, turn on global
                    playerParanoi.DoLightning();
                    
                    // lightning
                    lightningParticles.Play();

                    // update last hit
                    lastLightningTime = Time.time;

                    if (globalLight)
                    {
                        isPlayingLightning = true;
                        float noiseValue = Mathf.PerlinNoise(random, Time.time);
                        float intensity = Mathf.Lerp(lightningMinIntensity, lightningMaxIntensity, noiseValue);
                        globalLight.intensity = intensity;
                        Debug.Log("Set lightning and global intensity to " + globalLight.intensity);
                    }
                }
                
                
            }
        }

        if (isPlayingLightning)
        {
            // Fades by 0.01 per frame, so an intensity of 4 takes about 400 frames to reach 0.
            float newInt = globalLight.intensity - 0.01f;
            if(newInt < 0)
            {
                newInt = 0;
                isPlayingLightning = false;
            }
            globalLight.intensity = newInt;
        }
    }

    public void turnOffLightName(string lightName)
    {
        setLightName(lightName, false);
    }

    public void turnOnLightName(string lightName)
    {
        setLightName(lightName, true);
    }

    void setLightName(string lightName, bool on)
    {
        foreach (GameObject obj in allLights)
        {
            // Every light with this name is switched, not just the first. Only the Light component
            // is toggled; the object stays active.
            if (obj.name == lightName)
            {
                obj.GetComponent<Light>().enabled = on;
            }
        }
    }
}
