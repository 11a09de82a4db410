/*
 * Reads Escape and Q each frame: Escape shows a hidden menu or hides a shown one, and Q hides the
 * menu and then quits.
 */
using UnityEngine;

[RequireComponent(typeof(PauseMenuController))]
public class PauseMenuMediator : MonoBehaviour
{
	#region variable declarations
	
	private PauseMenuController pauseMenu;
	
	#endregion
	
	#region instantiation
	
	private void Start ()
	{
		pauseMenu = GetComponent<PauseMenuController>();
	}
	
	#endregion
	
	#region when shown
	
	private void Update ()
	{
		// Keys are ignored in any state other than Hidden or Shown.
		if (pauseMenu.shownState == PauseMenuController.ShownState.Hidden)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				pauseMenu.Show();
			}
		}
		else if (pauseMenu.shownState == PauseMenuController.ShownState.Shown)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				HandleUserReturnToGame();
			}
			else if (Input.GetKeyUp(KeyCode.Q))
			{
				pauseMenu.Hide();
				// Quitting is delayed half a second so the hide can start first.
				Invoke("HandleUserQuit", 0.5f);
			}
		}
	}
	
	private void HandleUserQuit ()
	{
		Application.Quit();
	}
	
	private void HandleUserReturnToGame ()
	{
		pauseMenu.Hide();
	}
	
	#endregion
}
