/// <summary>
/// Audio event names, broadcast as strings via ToString(), e.g. PlayMusic by the title screen.
/// </summary>
public enum AudioEventNames {
	PlayMusic,
	CrossFadeMusic,
	ChangeCurrentMusicVolume,
	StopAllMusic
}
