/*
 * Applies global runtime settings once at startup, then loads the title scene.
 */
using UnityEngine;

public class BootstrapSceneController : MonoBehaviour
{
	#region instantiation
	
	private void Start ()
	{
		UpdateGlobalSettings();
		Application.LoadLevel("title");
	}

	#endregion
	
	#region startup logic
	
	private void UpdateGlobalSettings ()
	{
		Time.timeScale = 1f;
		
		Screen.lockCursor = true;
		
		Application.targetFrameRate = 60;
		// Vsync is turned off because Unity ignores targetFrameRate while vsync is active.
		QualitySettings.vSyncCount = 0;
		
		Resolution currentScreenResolution = Screen.currentResolution;
		Screen.SetResolution(currentScreenResolution.width, currentScreenResolution.height, true, currentScreenResolution.refreshRate);
	}
	
	#endregion
}
