// Does the engine's part: lays out the scenes in code, runs the frames, turns each typed word into a
// click or a hit, and prints what shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main () {
		Load ();
		// Clicks nothing but runs a second of frames, so each Start has run before input; the
		// listing is dropped.
		Take ("");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.WriteLine (Take (line.Trim ()));
	}

	// Clicks the visible button named word, or hands the car the hit that the physics engine would.
	public static string Take (string word) {
		// Only active objects match, the first in creation order, so a back button on an inactive
		// panel is never picked.
		var o = Engine.scene.FirstOrDefault (g => g.name == word && g.activeInHierarchy);
		var b = o?.GetComponent<Button> ();
		// A locked button gets no click and, having a Button, no hit either; else a buttonless
		// Finish-tagged object reaches the car's scripts as a trigger, any other with a Collider
		// as a collision.
		if (b != null && b.interactable) b.onClick.Invoke ();
		else if (b == null && o?.tag == "Finish") GameObject.Find ("car").SendMessage ("OnTriggerEnter", o.GetComponent<Collider> ());
		else if (o?.GetComponent<Collider> () != null) GameObject.Find ("car").SendMessage ("OnCollisionEnter", new Collision { gameObject = o });
		// One second of game time per word at Time.timeScale 1.
		for (int i = 0; i < 30; i++) Engine.Step (1f / 30);
		// After a click calls Application.LoadLevel the scene is empty, so the new one is built
		// here and starts on the next word's frames.
		Load ();
		// Objects with no case and no Button give null and are dropped; a button that is not
		// interactable prints as e.g. 3(locked).
		return string.Join (" ", Engine.scene.Where (g => g.activeInHierarchy).Select (g => g.name switch {
			"Main Camera" => "camera" + g.transform.position,
			"carText" => "\"" + g.GetComponent<Text> ().text + "\"",
			"sound" => "sound:" + g.GetComponent<Image> ().sprite.name,
			"complete" or "failed" => g.name,
			"car" => g.GetComponent<Rigidbody> ().isKinematic ? "car(frozen)" : "car",
			"barrier" or "wall" => g.name + ":" + g.GetComponent<Renderer> ().material.name,
			_ => g.GetComponent<Button> () is Button b ? g.name + (b.interactable ? "" : "(locked)") : null
		}).Where (s => s != null));
	}

	// Lays out the scene that Application.LoadLevel asked for, once it has ended the last one.
	public static void Load () {
		// Builds only into an empty scene: at the start or after LoadLevel.
		if (Engine.scene.Count > 0) return;
		if (Application.loadedLevel > 0) {
			var design = new GameObject ("Scripts").AddComponent<GameDesign> ();
			design.LevelCompletePanel = Add ("complete");
			design.LevelFailPanel = Add ("failed");
			var car = new GameObject ("car");
			car.AddComponent<Rigidbody> ();
			car.AddComponent<vehicleScript> ().obstacleCollideMaterial = new Material { name = "flash" };
			new GameObject ("finish") { tag = "Finish" }.AddComponent<Collider> ();
			var gate = new GameObject ("gate") { tag = "obstacles" };
			gate.AddComponent<Animator> ();
			// barrier hangs under the gate, which holds the obstacles tag and an Animator; wall
			// stands alone, tagged obstacles2.
			foreach (var o in new[] { new GameObject ("barrier") { transform = { parent = gate.transform } }, new GameObject ("wall") { tag = "obstacles2" } }) {
				o.AddComponent<Collider> ();
				o.AddComponent<Renderer> ().material = new Material { name = "own" };
			}
			return;
		}
		var m = new GameObject ("Menu").AddComponent<mainMenu> ();
		m.mainCam = new GameObject ("Main Camera").transform;
		for (int i = 1; i <= 6; i++) {
			var pos = new GameObject ("campos" + i).transform;
			pos.position = new Vector3 (10 * i, 2, -5);
			// Fills the public fields campos1 to campos6 by name, e.g. campos2 at (20, 2, -5).
			typeof (mainMenu).GetField ("campos" + i).SetValue (m, pos);
		}
		m.speed = 2;
		m.PlayPanel = new GameObject ("PlayPanel");
		// Each foreach pass has its own n, so each listener gets its own word.
		foreach (var n in new[] { "start", "sound", "rateUs" })
			Add (n, m.PlayPanel, () => m.ButtonsScript (n));
		m.musicButton = GameObject.Find ("sound").GetComponent<Button> ();
		m.musicButton.gameObject.AddComponent<Image> ();
		m.SoundONOFF = new[] { new Sprite { name = "on" }, new Sprite { name = "off" } };
		m.carPanel = Add ("carPanel");
		Add ("next", m.carPanel, () => m.CarSelection ("next"));
		Add ("prev", m.carPanel, () => m.CarSelection ("prev"));
		m.PlayCarButton = Add ("play", m.carPanel, () => m.ButtonsScript ("play"));
		Add ("back", m.carPanel, () => m.ButtonsScript ("back"));
		// Add leaves carFrame inactive, so carText shows only after something activates it.
		m.carByText = new GameObject ("carText") { transform = { parent = Add ("carFrame", m.carPanel).transform } }.AddComponent<Text> ();
		m.LevelSelectionPanel = Add ("LevelSelectionPanel");
		for (int n = 1; n <= 15; n++) {
			// The for variable is shared, so without this copy every listener would see 16.
			int level = n;
			Add ("" + n, m.LevelSelectionPanel, () => m.LevelSelection (level)).GetComponent<Button> ().interactable = false;
		}
		Add ("back", m.LevelSelectionPanel, () => m.ButtonsScript ("back"));
		m.Loading = Add ("Loading");
		new GameObject ("ad") { tag = "inter" }.AddComponent<AdmobMIRETRA_Interstitial> ();
	}

	// A button under panel wired to click; without a click, an inactive panel.
	static GameObject Add (string name, GameObject panel = null, Action click = null) {
		var o = new GameObject (name);
		if (panel != null) o.transform.parent = panel.transform;
		if (click != null) o.AddComponent<Button> ().onClick.AddListener (click);
		else o.SetActive (false);
		return o;
	}
}
