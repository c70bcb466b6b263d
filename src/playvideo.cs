/*
 * Shows a movie texture on this object's material, plays it, and loads the Menu scene fourteen
 * seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class playvideo : MonoBehaviour {
 
	public MovieTexture movTexture;
	 
	void Start () {
		GetComponent<Renderer> ().material.mainTexture = movTexture;
		movTexture.Play ();
		StartCoroutine (credit ());
	}
	
	IEnumerator credit(){
		yield return new WaitForSeconds (14.0f);
		SceneManager.LoadScene ("Menu");
	}
}
