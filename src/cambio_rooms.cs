using UnityEngine;
using System.Collections;

public class cambio_rooms : MonoBehaviour {
	public GameObject sacua;
	public GameObject cuasa;
	public GameObject saso;
	public GameObject sosa;
	public static bool fading = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Runs every physics step while overlapping a door trigger; GetButtonDown limits each press to
	/// one teleport. Only the "sacua" door needs the key.
	/// </summary>
	void OnTriggerStay2D(Collider2D hab){
		if(hab.tag == "sacua" && Input.GetButtonDown("Fire3") && take_objects.llave){
			// Set before the move starts; this script never clears it.
			fading = true;
			StartCoroutine(SaCua());
		}
		if(hab.tag == "cuasa" && Input.GetButtonDown("Fire3")){
			fading = true;
			StartCoroutine(CuaSa());
		}
		if(hab.tag == "saso" && Input.GetButtonDown("Fire3")){
			fading = true;
			StartCoroutine(SaSo());
		}
		if(hab.tag == "sosa" && Input.GetButtonDown("Fire3")){
			fading = true;
			StartCoroutine(SoSa());
		}
	}
	/// <summary>
	/// The 1.35 s wait lets the fade cover the jump. Each door moves the player to its paired door:
	/// sacua to cuasa, saso to sosa, and back.
	/// </summary>
	IEnumerator SaCua(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(cuasa.transform.position.x, cuasa.transform.position.y);
	}
	IEnumerator CuaSa(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(sacua.transform.position.x, sacua.transform.position.y);
	}
	IEnumerator SaSo(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(sosa.transform.position.x, sosa.transform.position.y);
	}
	IEnumerator SoSa(){
		yield return new WaitForSeconds (1.35f);
		gameObject.transform.position = new Vector2(saso.transform.position.x, saso.transform.position.y);
	}
}
