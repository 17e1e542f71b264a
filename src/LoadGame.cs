/*
 * Loads the Game scene while Submit is held and quits the application on Escape.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour 
{
	public void ClickedStart()
	{
		Application.LoadLevel("Game");
	}

	void Update()
	{
		if (Input.GetButton("Submit"))
		{
			ClickedStart();
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
