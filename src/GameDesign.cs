using UnityEngine;

/// <summary>
/// Level controller on the "Scripts" object: shows the level's result panel. A pass saves the level
/// played as "levels" when it is higher, so the menu unlocks the next level.
/// </summary>
public class GameDesign : MonoBehaviour {

	public GameObject LevelCompletePanel,LevelFailPanel;

	public void LevelComplete() {
		LevelCompletePanel.SetActive (true);
		if (mainMenu.CurrentLevel > PlayerPrefs.GetInt ("levels")) {
			PlayerPrefs.SetInt ("levels", mainMenu.CurrentLevel);
		}
	}

	public void LevelFail() {
		LevelFailPanel.SetActive (true);
	}
}
