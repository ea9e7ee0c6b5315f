/*
 * Runs the main menu: it restores the sound setting from PlayerPrefs, unlocks level buttons up to
 * the saved progress, and each frame eases the menu camera toward one of six anchor transforms
 * chosen by camPosInt. UI buttons call ButtonsScript, CarSelection and LevelSelection, which
 * switch panels, step camPosInt and set the static CurrentCar and CurrentLevel before a scene
 * load. Anchor 1 is the start view and anchors 2 to 6 show cars; cars 3 to 6 stay locked until the
 * saved "levels" value passes a threshold.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {

	public GameObject carPanel,LevelSelectionPanel,PlayPanel;
	/// <summary>
	/// Anchor the camera is heading for, 1 to 6; Update ignores any other value.
	/// </summary>
	int camPosInt;
	public Transform campos1,campos2,campos3,campos4,campos5,campos6,mainCam;
	public float speed;
	public GameObject   PlayCarButton;
	public Text carByText;
	public GameObject Loading;
	public Button musicButton;
	public Sprite[] SoundONOFF;
	public static bool isMusic;
	/// <summary>
	/// Static, so these values survive scene loads; Adsi is reset to 0 here and raised by
	/// vehicleScript.missionFail.
	/// </summary>
	public static int CurrentLevel=1,CurrentCar=1,Adsi;

	void Start () {
		
		// A "music" value of 0, which is also the default when the key is missing, means sound on;
		// any other value pauses audio. SoundONOFF[0] is the on icon and [1] the off icon.
		if (PlayerPrefs.GetInt ("music") == 0) {
			
			AudioListener.pause = false;

			musicButton.GetComponent<Image> ().sprite = SoundONOFF [0];

			isMusic = true;
		}
		else {
			
			AudioListener.pause = true;
			isMusic = false;

			musicButton.GetComponent<Image> ().sprite = SoundONOFF [1];

		}
		// Time.timeScale is set back to 1 so that the deltaTime-driven camera lerp runs at normal
		// speed.
		Time.timeScale=1;
		Adsi = 0;


		// The bound is inclusive: a saved "levels" of 2 unlocks children 0, 1 and 2, one more
		// button than the saved value.
		for(int i =0;i <= PlayerPrefs.GetInt ("levels");i++) {
			LevelSelectionPanel.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}
		camPosInt=1;

	}
		

	void Update () {
		if (camPosInt == 1) {
			// Each frame moves a fraction of the remaining distance, e.g. speed 2 at 60 fps moves
			// about 3%. The rotation t grows with total Time.time, so it clamps at 1 after
			// 40/speed seconds and the camera then takes the anchor rotation.
			mainCam.position = Vector3.Lerp (mainCam.position,campos1.position,Time.deltaTime*speed);
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,campos1.rotation,Time.time*speed/40);
		} else if (camPosInt == 2) {
			mainCam.position = Vector3.Lerp (mainCam.position,campos2.position,Time.deltaTime *speed);
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,campos2.rotation,Time.time*speed/40);
		}
		else if(camPosInt==3) {
			mainCam.position = Vector3.Lerp (mainCam.position,campos3.position,Time.deltaTime *speed);
			// Car anchors divide by 200, so their rotation t reaches 1 only after 200/speed
			// seconds.
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,campos3.rotation,Time.time*speed/200);
		} else if (camPosInt == 4) {
			mainCam.position = Vector3.Lerp (mainCam.position,campos4.position,Time.deltaTime*speed);
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,campos4.rotation,Time.time*speed/200);
		}else if (camPosInt == 5) {
			mainCam.position = Vector3.Lerp (mainCam.position,campos5.position,Time.deltaTime*speed);
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,campos5.rotation,Time.time*speed/200);
		}else if (camPosInt == 6) {
			mainCam.position = Vector3.Lerp (mainCam.position,campos6.position,Time.deltaTime*speed);
			mainCam.rotation = Quaternion.Lerp (mainCam.rotation,campos6.rotation,Time.time*speed/200);
		}

	}

	public void LevelSelection(int LevelNum) {

		CurrentLevel = LevelNum;
		Loading.SetActive (true);

		// Levels 6 to 10 load the scene two build indices after this one; every other level loads
		// the next scene.
		if(CurrentLevel > 5 && CurrentLevel <=10) 
			Application.LoadLevel (Application.loadedLevel + 2);	
		

		else 
			Application.LoadLevel (Application.loadedLevel + 1);	

	}

	/// <summary>
	/// carOrder is "next" or "prev"; any other string leaves camPosInt unchanged and only refreshes
	/// the caption and button.
	/// </summary>
	public void CarSelection(string carOrder) {

		if (carOrder == "next") {
			camPosInt++;
		}
		if (carOrder == "prev") {
			camPosInt--;
		}
		carByText.transform.parent.gameObject.SetActive (true);
		PlayCarButton.SetActive (true);
		carByText.text = string.Empty;

		// Wraps within 2..6, so car browsing never returns the camera to start view 1.
		if (camPosInt > 6) {
			camPosInt=2;
		} else if (camPosInt < 2) {
			camPosInt=6;
		}

		// Car 2 is always unlocked, so its caption panel is hidden.
		if (camPosInt == 2) {
			carByText.transform.parent.gameObject.SetActive (false);
		}
		if (camPosInt == 3) {
			// The thresholds 2, 5, 8 and 14 match the captions' levels 3, 6, 9 and 15.
			if (PlayerPrefs.GetInt ("levels") <= 2) {
				PlayCarButton.SetActive (false);
				carByText.text = "Unlock Level 3";
			} else {
				PlayCarButton.SetActive (true);
				carByText.text = string.Empty;
				carByText.transform.parent.gameObject.SetActive (false);
			}
		} 

		else if (camPosInt == 4) {
			if (PlayerPrefs.GetInt ("levels") <= 5) {
				PlayCarButton.SetActive (false);
				carByText.text = "Unlock Level 6";
			} else {
				PlayCarButton.SetActive (true);
				carByText.text = string.Empty;
				carByText.transform.parent.gameObject.SetActive (false);
			}
		} 


		else if (camPosInt == 5) {
			if (PlayerPrefs.GetInt ("levels") <= 8) {
				PlayCarButton.SetActive (false);
				carByText.text = "Unlock Level 9";
			} else {
				PlayCarButton.SetActive (true);
				carByText.text = string.Empty;
				carByText.transform.parent.gameObject.SetActive (false);
			}
		} 
		else if (camPosInt == 6) {
			if (PlayerPrefs.GetInt ("levels") <= 14) {
				PlayCarButton.SetActive (false);
				carByText.text = "Unlock Level 15";
			} else {
				PlayCarButton.SetActive (true);
				carByText.text = string.Empty;
				carByText.transform.parent.gameObject.SetActive (false);
			}
		} 
		// LevelSelection overwrites this when a level is picked.
		CurrentLevel = camPosInt;
	}

	/// <summary>
	/// Each name is tested separately, so an unknown name does nothing.
	/// </summary>
	public void ButtonsScript(string BtnName) {

		if (BtnName == "start") {
			carPanel.SetActive (true);
			PlayPanel.SetActive (false);
			// Moves from start view 1 to the first car anchor, 2.
			camPosInt++;
			
		} 

		if(BtnName == "sound") {


			isMusic = !isMusic;

			if (isMusic) {
				PlayerPrefs.SetInt ("music", 0);
				AudioListener.pause = false;

				musicButton.GetComponent<Image> ().sprite = SoundONOFF [0];
			}
			else
            {
                PlayerPrefs.SetInt ("music", 1);
				AudioListener.pause = true;

				musicButton.GetComponent<Image> ().sprite = SoundONOFF [1];
			}


		} 

		if (BtnName == "rateUs") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.Smart_Car.Parking_Pro_2018");
		}

		if(BtnName == "back") {

			// Either open panel returns to the start view. The interstitial is shown on every back
			// press, even when neither panel is open.
			if (carPanel.activeSelf) {
				carPanel.SetActive (false);
				PlayPanel.SetActive (true);
				camPosInt=1;
			}

			else if (LevelSelectionPanel.activeSelf) {
				LevelSelectionPanel.SetActive (false);
				carPanel.SetActive (false);
				PlayPanel.SetActive (true);
				camPosInt=1;
			}
			GameObject.FindGameObjectWithTag("inter").GetComponent<AdmobMIRETRA_Interstitial>().showInterstitialImmediately();
		}

		if (BtnName == "play") {

			LevelSelectionPanel.SetActive (true);
			carPanel.SetActive (false);
			// Decrements camPosInt and stores the result, so anchors 2..6 map to CurrentCar 1..5.
			CurrentCar = camPosInt -=1;

		}
	}
}
