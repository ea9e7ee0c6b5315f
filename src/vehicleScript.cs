/*
 * Ends a level from the player vehicle's physics events. Entering a "Finish" trigger sets
 * isMissionComplete and, half a second later, freezes the body and calls GameDesign.LevelComplete.
 * Hitting an obstacle before that freezes the body, blinks the obstacle's material, and two
 * seconds later reports LevelFail. The flag keeps collisions after the finish from counting as a
 * failure.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class vehicleScript : MonoBehaviour {
	public Material obstacleCollideMaterial;
	bool isMissionComplete;

	void Start () {

	}

	void Update () {

	}


	void OnTriggerEnter(Collider obj) {

		if (obj.tag == "Finish") {
			isMissionComplete = true;
			Invoke ("missionComplete", 0.5f);


		} 

	}

	void OnCollisionEnter(Collision obj) {

		// Obstacles tagged "obstacles" are matched through their parent, whose Animator is also
		// stopped; "obstacles2" is matched on the object itself.
		if (obj.transform.parent != null && obj.transform.parent.tag == "obstacles" && !isMissionComplete) {
			
			Material ownMaterial = obj.gameObject.GetComponent<Renderer>().material;

			GetComponent<Rigidbody> ().isKinematic = true;
			StartCoroutine (materialChanger (obj.gameObject,ownMaterial));
			Invoke ("missionFail", 2f);


			if (obj.transform.parent.gameObject.GetComponent<Animator> () != null)
				obj.transform.parent.gameObject.GetComponent<Animator> ().enabled = false;

		}

		else if (obj.transform.tag == "obstacles2" && !isMissionComplete) {

			Material ownMaterial = obj.gameObject.GetComponent<Renderer>().material;

			GetComponent<Rigidbody> ().isKinematic = true;
			StartCoroutine (materialChanger (obj.gameObject,ownMaterial));
			Invoke ("missionFail", 2f);
		}

	}

	/// <summary>
	/// Alternates the two materials every 0.5 s and has no exit, so it runs until the object or
	/// this behaviour stops.
	/// </summary>
	IEnumerator materialChanger(GameObject obj,Material mat) {

		while(true) {

			obj.GetComponent<Renderer> ().material = obstacleCollideMaterial;


			yield return new WaitForSeconds (0.5f);
			obj.GetComponent<Renderer> ().material = mat;
			yield return new WaitForSeconds (0.5f);
		}
	}


	void missionComplete() {
		GetComponent<Rigidbody> ().isKinematic = true;
		GameObject.Find("Scripts").GetComponent<GameDesign>().LevelComplete();
	}

	void missionFail() {
		GetComponent<Rigidbody> ().isKinematic = true;
		GameObject.Find("Scripts").GetComponent<GameDesign>().LevelFail();
		// Raises Adsi only when it is even, so it goes from even to odd once per failure.
		if(mainMenu.Adsi % 2 == 0) {
            mainMenu.Adsi++;
		}
	}
}
