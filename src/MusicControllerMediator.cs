/*
 * Bridges Messenger audio events to the MusicController on the same object; PlayMusic carries a
 * track file name, and StopAllMusic stops every track with the default fade.
 */
using UnityEngine;

[RequireComponent(typeof(MusicController))]
public class MusicControllerMediator : MonoBehaviour
{
	private MusicController musicController;
	private readonly string MusicFolderInResources = "music/";
	
	#region instantiation and destruction
	
	private void Start ()
	{
		this.musicController = GetComponent<MusicController>();
		
		Messenger<string>.AddListener(AudioEventNames.PlayMusic.ToString(), this.HandlePlayMusicEvent);
		Messenger.AddListener(AudioEventNames.StopAllMusic.ToString(), this.HandleStopMusicEvent);
	}
	
	#endregion
	
	#region event handlers
	
	private void HandlePlayMusicEvent (string trackFileName)
	{
		// For example, "title_screen" loads "music/title_screen"; a missing or non-audio asset
		// gives null and only logs a warning.
		AudioClip audioClip = Resources.Load(MusicFolderInResources + trackFileName) as AudioClip;
		
		if (audioClip == null)
		{
			Debug.LogWarning("Could not load audio clip: " + trackFileName);
			return;
		}
		
		this.musicController.PlayTrack(audioClip);
	}
	
	private void HandleStopMusicEvent ()
	{
		this.musicController.StopAllMusic();
	}
	
	/// <summary>
	/// Removing the listeners keeps the messenger from calling handlers on a destroyed object.
	/// </summary>
	private void OnDestroy ()
	{
		Messenger<string>.RemoveListener(AudioEventNames.PlayMusic.ToString(), this.HandlePlayMusicEvent);
		Messenger.RemoveListener(AudioEventNames.StopAllMusic.ToString(), this.HandleStopMusicEvent);
	}
	
	#endregion
}
