/*
 * Picks the end-of-game panel from the saved "isGameOver" preference when the scene starts. A
 * value of 1 shows the game-over panel, 0 shows level-complete, and a missing key reads as 0 and
 * so shows level-complete.
 */
using UnityEngine;


public class GameOverScript : MonoBehaviour {
	
	
	public GameObject gameOverPanel;
	public GameObject levelCompletePanel;
	
	
	// Use this for initialization
	void Start () {
	
	

		if(PlayerPrefs.GetInt("isGameOver") == 1)
		{
			gameOverPanel.SetActive(true);
			levelCompletePanel.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("isGameOver") == 0)
		{
			levelCompletePanel.SetActive(true);
			gameOverPanel.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	public void OnActionUp(string btnName){
			switch(btnName){
			case "Replay":
				
				break;
			case "Home":
				break;
			case "Next":
				
				break;
			
			}
	}
}
