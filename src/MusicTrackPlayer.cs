using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

/// <summary>
/// Plays one looping music track on its own AudioSource and fades its volume with HOTween.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicTrackPlayer : MonoBehaviour
{
	#region public interface
	
	public void PlayMusic (AudioClip audioClip, float fadeTime)
	{
		audio.clip = audioClip;
		audio.loop = true;
		audio.volume = 0f;
		audio.Play();
		SetVolume(1f, fadeTime);
	}
	
	public void StopMusic (float fadeTime)
	{
		// The source stops once its volume is down, at once where fadeTime is 0.
		SetVolume(0f, fadeTime, audio.Stop);
	}
	
	public void SetVolume (float volume, float fadeTime, TweenDelegate.TweenCallback onFadeFinish = null)
	{
		// A new fade replaces one still running on this player.
		HOTween.Kill(audio);
		HOTween.To(audio, fadeTime, new TweenParms()
			.Prop("volume", volume)
			.OnComplete(onFadeFinish));
	}
	
	#endregion
}
