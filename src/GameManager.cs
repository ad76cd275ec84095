using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager instance;
	public GameObject firework;
	public GameObject gameOverPanel;
	public GameObject victoryPanel;

	void Awake () {
		instance = this;
	}

	public void OnGameOverUI () {
		gameOverPanel.SetActive (true);
	}

	public void OnVictoryUI () {
		victoryPanel.SetActive (true);
	}
}
