using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// A full-screen overlay of one colour. Fading in, its alpha goes from 1 to 0 and the scene appears;
/// fading out, from 0 to 1 and the scene goes to that colour.
/// </summary>
public class CameraFade : MonoBehaviour
{
	public Color color;
	
	public static void StartAlphaFade (Color overlayColor, bool isFadeIn, float fadeDuration)
	{
		StartAlphaFade(overlayColor, isFadeIn, fadeDuration, 0f, null);
	}
	
	public static void StartAlphaFade (Color overlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, TweenDelegate.TweenCallback onFadeFinish)
	{
		// Each scene gets its own overlay, made by the first fade in it.
		CameraFade fade = FindObjectOfType(typeof(CameraFade)) as CameraFade ?? new GameObject("CameraFade").AddComponent<CameraFade>();
		
		// A new fade replaces the one running.
		HOTween.Kill(fade);
		fade.color = new Color(overlayColor.r, overlayColor.g, overlayColor.b, isFadeIn ? 1f : 0f);
		HOTween.To(fade, fadeDuration, new TweenParms()
			.Prop("color", new Color(overlayColor.r, overlayColor.g, overlayColor.b, isFadeIn ? 0f : 1f))
			.Delay(fadeDelay)
			.OnComplete(onFadeFinish));
	}
}
