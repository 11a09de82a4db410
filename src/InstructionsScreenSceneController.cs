/*
 * Fades the instruction elements in, stops all music, fades the elements out, then loads the game
 * scene; each step starts from the previous tween's completion callback.
 */
using UnityEngine;

public class InstructionsScreenSceneController : MonoBehaviour
{
	#region setup
	
	[SerializeField]
	private GameObject[] elementsToFade;
	
	private float fadeUpTime = 3.0f;
	private float fadeUpDelayBetweenElementsFading = 2.0f;
	
	private float fadeDownTime = 2.0f;
	private float fadeDownDelayBetweenElementsFading = 1.0f;
	
	#endregion
	
	#region instantiation and startup logic
	
	private void Start ()
	{
		TweenUtils.InstantlyFadeElementsToZeroAlpha(elementsToFade);
		TweenUtils.FadeElementsToFullAlpha(elementsToFade, fadeUpTime, fadeUpDelayBetweenElementsFading, 0f, false, FadeOut);
	}
	
	#endregion
	
	#region when image is showing
	
	private void FadeOut ()
	{
		// The mediator stops music with its default 2-second fade, matching fadeDownTime, so sound
		// and image fade out together.
		Messenger.Broadcast(AudioEventNames.StopAllMusic.ToString());
		TweenUtils.FadeElementsToZeroAlpha(elementsToFade, fadeDownTime, 0f, 0f, false, EndScene);
	}
	
	#endregion
	
	#region ending scene
	
	private void EndScene ()
	{
		Application.LoadLevel("game");
	}
	
	#endregion
}
