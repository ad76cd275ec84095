using UnityEngine;

public class LevelController : MonoBehaviour {
	/// <summary>
	/// Levels are cleared in order from 1, each saving its score as "Highscore" + level, the key that
	/// SelectLevel reads.
	/// </summary>
	public static int GetClearedStage () {
		int stage = 0;
		while (PlayerPrefs.HasKey ("Highscore" + (stage + 1))) {
			stage++;
		}
		return stage;
	}
}
