using UnityEngine;

/// <summary>
/// Shows the pause menu, pausing the game, and hides it, resuming the game. Its elements fade on
/// unscaled time, so that they move while the game is paused.
/// </summary>
public class PauseMenuController : MonoBehaviour
{
	public enum ShownState
	{
		Hidden,
		Showing,
		Shown,
		Hiding
	}
	
	[SerializeField]
	private GameObject[] menuElements;
	
	private float fadeTime = 0.5f;
	
	public ShownState shownState { get; private set; }
	
	private void Start ()
	{
		TweenUtils.InstantlyFadeElementsToZeroAlpha(menuElements);
	}
	
	public void Show ()
	{
		shownState = ShownState.Showing;
		Time.timeScale = 0f;
		TweenUtils.FadeElementsToFullAlpha(menuElements, fadeTime, 0f, 0f, true, delegate() {
			shownState = ShownState.Shown;
		});
	}
	
	public void Hide ()
	{
		shownState = ShownState.Hiding;
		Time.timeScale = 1f;
		TweenUtils.FadeElementsToZeroAlpha(menuElements, fadeTime, 0f, 0f, true, delegate() {
			shownState = ShownState.Hidden;
		});
	}
}
