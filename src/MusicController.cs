/*
 * Keeps music running across scenes using two child MusicTrackPlayer objects, so one track can
 * fade out while another fades in. currentAudioSource indexes the active player, and
 * currentAudioClipName stops a request for the clip already playing from restarting it. Awake must
 * run before any public call, because it builds the players.
 */
using System;
using UnityEngine;

public class MusicController : MonoBehaviour
{
	private const int NUMBER_OF_MUSIC_TRACK_PLAYERS = 2;
	private const float DEFAULT_FADE_TIME = 2f;
	
	private MusicTrackPlayer[] musicTrackPlayers;
	private int currentAudioSource;
	private string currentAudioClipName = string.Empty;
	
	#region setup
	
	private void Awake ()
	{
		DontDestroyOnLoad(this);
		CreateMusicTrackPlayers();
	}
	
	private void CreateMusicTrackPlayers ()
	{
		musicTrackPlayers = new MusicTrackPlayer[NUMBER_OF_MUSIC_TRACK_PLAYERS];
		
		for (int i = 0; i < NUMBER_OF_MUSIC_TRACK_PLAYERS; i++)
		{
			var child = new GameObject();
			child.transform.parent = transform;
			musicTrackPlayers[i] = child.AddComponent<MusicTrackPlayer>();
		}
	}
	
	#endregion
	
	#region public interface
	
	public void PlayTrack (AudioClip audioClip)
	{
		if (currentAudioClipName != audioClip.name)
		{
			// Cuts every player instantly and restarts on the same player, without crossfading.
			StopAllMusic(0f);
			
			currentAudioClipName = audioClip.name;
			musicTrackPlayers[currentAudioSource].PlayMusic(audioClip, DEFAULT_FADE_TIME);
		}
	}
	
	public void CrossFadeTrack (AudioClip audioClip, float fadeTime = DEFAULT_FADE_TIME)
	{
		if (!currentAudioClipName.Equals(audioClip.name))
		{
			// Alternates between the two players: 0 becomes 1 and 1 becomes 0.
			int newAudioSource = (currentAudioSource + 1) % musicTrackPlayers.Length;
			
			musicTrackPlayers[currentAudioSource].StopMusic(fadeTime);
			musicTrackPlayers[newAudioSource].PlayMusic(audioClip, fadeTime);
			
			currentAudioClipName = audioClip.name;
			currentAudioSource = newAudioSource;
		}
	}
	
	public void StopAllMusic (float fadeTime = DEFAULT_FADE_TIME)
	{
		for (int i = 0; i < musicTrackPlayers.Length; i++)
		{
			musicTrackPlayers[i].StopMusic(fadeTime);
		}
		
		// Clearing the name lets the same clip be played again later.
		currentAudioClipName = string.Empty;
	}
	
	public void SetVolumeForCurrentTrack (float volume, float fadeTime = DEFAULT_FADE_TIME)
	{
		musicTrackPlayers[currentAudioSource].SetVolume(volume, fadeTime);
	}
	
	public bool IsMusicPlaying ()
	{
		// Checks only the active player, not one that is still fading out.
		return musicTrackPlayers[currentAudioSource].audio.isPlaying;
	}
	
	#endregion
}
