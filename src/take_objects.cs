using UnityEngine;

public class take_objects : MonoBehaviour {

	/// <summary>
	/// Statics are shared across instances and survive scene loads.
	/// </summary>
	public static bool objeto = false;
	public static bool foco = false;
	public static bool fusible = false;
	public static bool pinzas = false;
	public static bool llave = false;
	bool fire1Pulsado;
	bool fire1;
	// Use this for initialization
	void Start () {
		objeto = false;
		foco = false;
		fusible = false;
		pinzas = false;
		llave = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Fire1 is read once a frame, here, and handed on to the next physics step.
		if (Input.GetButtonDown("Fire1")) {
			fire1Pulsado = true;
		}
	}

	void FixedUpdate () {
		fire1 = fire1Pulsado;
		fire1Pulsado = false;
	}

	void OnTriggerStay2D(Collider2D obj){
		// Pickup needs a fresh Fire1 press while touching an object tagged "prop"; the object's
		// name decides which flag is set.
		if(fire1 && obj.tag == "prop"){
			if(obj.name == "Fusil"){
				fusible = true;
				print("fusible" + fusible);
			}
			if(obj.name == "Foco"){
				foco = true;
				print("foco" + foco);
			}
			if(obj.name == "Pinzas_rojas"){
				pinzas = true;
				print("pinzas" + pinzas);
			}
			if(obj.name=="llave"){
				llave=true;
				// Finds the key by name, so only the first object named "llave" is removed.
				Destroy(GameObject.Find("llave"),0.2f);
			}
		}
	}
}
