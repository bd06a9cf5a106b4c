using UnityEngine;

/// <summary>
/// Sits on the object named "CanvasGame" and shows the end screens of a level.
/// </summary>
public class GameManager : MonoBehaviour {

	public GameObject WinScreen;
	public GameObject LoseScreen;

	public void Win()
	{
		WinScreen.SetActive(true);
	}

	public void Lose()
	{
		LoseScreen.SetActive(true);
	}
}
