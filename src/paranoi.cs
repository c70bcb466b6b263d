/*
 * Tracks a sanity level that drains each frame while the current room's light level is low and
 * recovers in brighter rooms, applying each change to the cordura slider too, and loads GameOver
 * once it reaches zero. Entering a room_trigger sets curLightLevel from that room's roomInfo.
 * Below 50, ghosts are cloned into fantasmoList; DoLightning makes them opaque and Update fades
 * them back, sharing doingLightningFlash.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class paranoi : MonoBehaviour {
	
	public Slider cordura;
	public LightMaster lightmaster;
	public Light nearestLight;
	private Rigidbody2D myBody;
	public float paranoiLevel = 100;
	public float startParanoi = 3;
	public float fastParanoi = 1;
	public float curLightLevel;
	public GameObject curRoom;
	public GameObject allFantasmos;
	public GameObject fantasmoClone;
	public List<GameObject> fantasmoList;
    bool doingLightningFlash;
	
	// Use this for initialization
	void Start () {
	
		// Without a lightmaster, the ghost template and parent are never looked up, and Update
		// returns before any drain or spawning.
		if (lightmaster == null) {
			return;
		}
		myBody = GetComponent<Rigidbody2D> ();
		allFantasmos = GameObject.Find ("FantasmosAll");
		fantasmoClone = GameObject.Find ("Fantasmos");
	}
	
	// Update is called once per frame
	void Update () {
		// Checked before the lightmaster guard, so it still runs when there is no lightmaster.
		if(paranoiLevel <= 0){
			SceneManager.LoadScene("GameOver");
		}
		if (lightmaster == null) {
			return;
		}
		// Rates are per frame, so drain depends on frame rate. Below fastParanoi (1) the value
		// and the slider drop by 0.12; between 1 and startParanoi (3) both drop by 0.06.
		if (curLightLevel < fastParanoi) {
			paranoiLevel -= 0.12F;
			cordura.value -= 0.12f;
		} else if (curLightLevel < startParanoi) {
			paranoiLevel -= 0.06F;
			cordura.value -= 0.06f;
		} else if (paranoiLevel < 100) {
			paranoiLevel += 0.1F;
			cordura.value += 0.1f;
			if (paranoiLevel > startParanoi && fantasmoList.Count > 0) {
				foreach (GameObject monster in fantasmoList) {
					Destroy (monster);
				}
				fantasmoList = new List<GameObject>();
			}
		}
		if (paranoiLevel < 0) {
			paranoiLevel = 0;
		}
	

		// With a 5% chance per frame below 50 and fewer than six ghosts, a clone appears at a
		// random x in -20 to 20 and y in -10 to 10, under allFantasmos, at alpha 0.3.
		if (paranoiLevel < 50 && Random.value < 0.05 && fantasmoList.Count < 6) {
			Debug.Log("Adding monster!");
			GameObject newMonster = Instantiate(fantasmoClone, new Vector3(Random.Range(-20f, 20f), Random.Range(-10f, 10f), -1), Quaternion.identity) as GameObject;
			newMonster.transform.parent = allFantasmos.transform;
			Color monsterColor = newMonster.GetComponent<SpriteRenderer>().color;
			monsterColor.a = 0.3F;
			newMonster.GetComponent<SpriteRenderer>().color = monsterColor;
			fantasmoList.Add(newMonster);
		}
        if (doingLightningFlash) {
            doingLightningFlash = false;
            foreach (GameObject monster in fantasmoList) {
                Color monsterColor = monster.GetComponent<SpriteRenderer>().color;
                // Fades 0.05 per frame from 1 down to 0.5, about 10 frames; the flash ends once
                // every ghost is at 0.5. The floor is above the spawn alpha of 0.3, so ghosts stay
                // more visible after a flash.
                monsterColor.a -= 0.05f;
                if (monsterColor.a < 0.5f) {
                    monsterColor.a = 0.5f;
                } else {
                    doingLightningFlash = true;
                }
                monster.GetComponent<SpriteRenderer>().color = monsterColor;
            }
        }
	}

    public void DoLightning() {
        // Ignored while a flash is still fading or when there are no ghosts; otherwise every ghost
        // becomes fully opaque.
        if (doingLightningFlash || fantasmoList.Count < 1) {
            return;
        }
        doingLightningFlash = true;
        foreach (GameObject monster in fantasmoList) {
            Color monsterColor = monster.GetComponent<SpriteRenderer>().color;
            monsterColor.a = 1F;
            monster.GetComponent<SpriteRenderer>().color = monsterColor;
        }
    }
	void OnTriggerEnter2D(Collider2D coll) {
		
		if (coll.tag == "room_trigger") {
			curRoom = coll.gameObject;
			roomInfo thisRoomInfo = curRoom.GetComponent<roomInfo>();
			if (thisRoomInfo.roomLight != null) {
				nearestLight = thisRoomInfo.roomLight.GetComponent<Light>();
				Debug.Log ("Entered room " + curRoom.name + " with light " + nearestLight.name);
				curLightLevel = thisRoomInfo.lightIntensity;
			}
			else {
				thisRoomInfo.roomLight = null;
				curLightLevel = 0;
			}
		}	
	}

	void OnTriggerExit2D (Collider2D coll) {
	}

	public void updateClosestLight () {
		// Keeps the light in lightmaster.allLights nearest by 3D distance; with an empty list
		// nearestLight is left unchanged.
		float closest = float.MaxValue;
		foreach (GameObject obj in lightmaster.allLights) {
			float distance = Vector3.Distance (transform.position, obj.transform.position);
			if (distance < closest) {
				closest = distance;
				nearestLight = obj.GetComponent<Light> ();
			}
		}
	}
}
