/*
 * Plays the example's scenes end to end: each test boots the game, may load a scene, then advances
 * simulated time, releases keys or clicks UI items, and checks alphas, objects found by name,
 * music players and engine flags. Times add up across Run calls within a test, so each assertion
 * marks a point on the scene's timeline.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests : SceneTest
{
	[Fact]
	public void BootstrapSetsUpTheGameAndLoadsTitle ()
	{
		// Stopping time before booting shows that the bootstrap restores the time scale to 1.
		Time.timeScale = 0f;
		Boot();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Assert.Equal((60, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
		Assert.Equal((Screen.currentResolution.width, Screen.currentResolution.height, true), (Screen.width, Screen.height, Screen.fullScreen));
		// The bootstrap object is gone and the title screen present, so the bootstrap hands over
		// to the title scene.
		Assert.Null(Find("Bootstrap"));
		Assert.NotNull(Find("TitleScreen"));
	}

	[Theory]
	[InlineData(false, "InstructionsScreen")]
	[InlineData(true, "PauseMenu")]
	public void TitleFadesInInOrderThenTheShownPromptLeadsOn (bool completedGame, string nextSceneObject)
	{
		Boot();
		Assert.Contains(Players(), player => player.isPlaying && player.clip.name == MusicFilesInResources.TitleScreenMusic);
		// Elements fade in one after another: title text is full by 3 s, the logo body by 6 s and
		// the stars by 12 s, each still near zero when the one before has finished.
		Engine.Run(3f);
		Assert.Equal(1f, Alpha("TitleText"));
		Assert.True(Alpha("LogoBody") < 0.1f);
		Engine.Run(3f);
		Assert.Equal(1f, Alpha("LogoBody"));
		Assert.True(Alpha("LogoStars") < 0.1f);
		Engine.Run(6f);
		Assert.Equal(1f, Alpha("LogoStars"));
		Assert.Equal(new Vector3(0f, 190f, 0f), Find("TitleAndLogoHolder").transform.position);

		// A click before the prompt is shown does nothing.
		Find("InstructionsText").GetComponent<tk2dUIItem>().Click();
		// At 17 s the title screen is still loaded, so the early click was ignored.
		Engine.Run(5f);
		Assert.Equal((1f, 1f), (Alpha("CreditsAuthorsText"), Alpha("CreditsMusicText")));
		Assert.NotNull(Find("TitleScreen"));
		// The prompt pulses between full and zero alpha, a second each way.
		Assert.True(Alpha("InstructionsText") > 0.9f);
		Engine.Run(1f);
		Assert.True(Alpha("InstructionsText") < 0.1f);

		SessionData.HasAlreadyCompletedGame = completedGame;
		Find("InstructionsText").GetComponent<tk2dUIItem>().Click();
		// Everything has faded out 3.9 s after the click, and the next scene is in place by 4.1 s.
		Engine.Run(3.9f);
		Assert.Equal((0f, 0f), (Alpha("InstructionsText"), Alpha("CreditsAuthorsText")));
		Engine.Run(0.2f);
		Assert.NotNull(Find(nextSceneObject));
	}

	[Fact]
	public void InstructionsFadeInInTurnThenStopTheMusicAndLoadTheGame ()
	{
		Boot();
		Load("instructions");
		// The sprite is full by 3 s while the text still fades; by 5 s the music is fading down,
		// and by 7.1 s the game is loaded and the music stopped.
		Engine.Run(3f);
		Assert.Equal(1f, Alpha("InstructionsSprite"));
		Assert.True(Alpha("InstructionsText") < 1f);
		Engine.Run(2f);
		Assert.True(Music().IsMusicPlaying() && Players()[0].volume < 1f);
		Engine.Run(2.1f);
		Assert.NotNull(Find("PauseMenu"));
		Assert.False(Music().IsMusicPlaying());
	}

	[Fact]
	public void CreditsFadeInShowEachCreditInTurnThenFadeOutToTitle ()
	{
		Boot();
		Load("credits");
		Assert.True(SessionData.HasAlreadyCompletedGame);
		Func<float> overlay = () => Find("CameraFade").GetComponent<CameraFade>().color.a;
		// The camera fade covers the screen at 2.9 s and has cleared by 6.1 s, before any role
		// shows.
		Engine.Run(2.9f);
		Assert.Equal(1f, overlay());
		Engine.Run(3.2f);
		Assert.Equal(0f, overlay());
		Assert.Equal(0f, Alpha("RoleText"));

		// Times run 15.05 s for the first role, five seconds per role after that, then 37.9 s with
		// the screen nearly covered and 38.5 s with the title loaded.
		Engine.Run(8.95f);
		foreach (string role in new[] { "Design/programming", "Audio", "Additional graphic design", "Special thanks" })
		{
			Assert.Equal(role, Find("RoleText").GetComponent<tk2dTextMesh>().text);
			Assert.True(Alpha("RoleText") > 0.9f && Alpha("NameText") > 0.9f);
			Engine.Run(5f);
		}
		Engine.Run(2.85f);
		Assert.True(overlay() > 0.9f);
		Assert.NotNull(Find("CreditsScreen"));
		Engine.Run(0.6f);
		Assert.NotNull(Find("TitleScreen"));
	}

	[Fact]
	public void MusicPlaysAndStopsThroughEventsAndCrossFades ()
	{
		Boot();
		Engine.Run(2f);
		AudioSource[] players = Players();
		Assert.True(players[0].isPlaying && players[0].loop);
		Assert.Equal(("title_screen", 1f), (players[0].clip.name, players[0].volume));
		// The same track again does not restart; a missing one warns and changes nothing.
		Messenger<string>.Broadcast(AudioEventNames.PlayMusic.ToString(), "title_screen");
		string log = Output(() => Messenger<string>.Broadcast(AudioEventNames.PlayMusic.ToString(), "missing"));
		Assert.Contains("[Warning] Could not load audio clip: missing", log);
		Assert.True(players[0].isPlaying);
		Assert.Equal(1f, players[0].volume);

		// A cross-fade moves playback to the second player: after one second the first is lowering
		// and the second rising.
		Music().CrossFadeTrack(new AudioClip { name = "other" });
		Engine.Run(1f);
		Assert.True(players[0].volume < 1f && players[1].volume > 0f);
		// A new volume replaces the fade still running on the current player.
		Music().SetVolumeForCurrentTrack(0.5f, 0f);
		Engine.Run(1.1f);
		Assert.False(players[0].isPlaying);
		Assert.Equal(("other", 0.5f), (players[1].clip.name, players[1].volume));
		Assert.True(Music().IsMusicPlaying());

		// Stopping all music stops the second player within 2.1 s.
		Messenger.Broadcast(AudioEventNames.StopAllMusic.ToString());
		Engine.Run(2.1f);
		Assert.False(Music().IsMusicPlaying());
		Assert.False(players[1].isPlaying);
	}

	[Fact]
	public void EscapePausesAndResumesAndQQuitsWhileOtherKeysAreIgnored ()
	{
		Boot();
		Load("game");
		PauseMenuController menu = Find("PauseMenu").GetComponent<PauseMenuController>();
		Assert.Equal(0f, Alpha("PauseMenuText"));
		Engine.ReleaseKey(KeyCode.Q);
		Engine.Run(1f);
		Assert.False(Engine.HasQuit);

		Engine.ReleaseKey(KeyCode.Escape);
		// Pausing takes effect on the key release itself, before any frame runs.
		Assert.Equal(0f, Time.timeScale);
		// This second Escape, pressed while the menu is still appearing, is ignored, since a
		// second later the menu is Shown.
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Run(1f);
		Assert.Equal((PauseMenuController.ShownState.Shown, 1f), (menu.shownState, Alpha("PauseMenuText")));

		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Run(1f);
		Assert.Equal((PauseMenuController.ShownState.Hidden, 1f, 0f), (menu.shownState, Time.timeScale, Alpha("PauseMenuText")));

		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Run(1f);
		// Q quits only while the menu is shown, landing between 0.4 and 0.6 s after the key.
		Engine.ReleaseKey(KeyCode.Q);
		Engine.Run(0.4f);
		Assert.False(Engine.HasQuit);
		Engine.Run(0.2f);
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void F9WritesNumberedScreenshotsAtTwiceTheScreenSize ()
	{
		Boot();
		string folder = Path.GetFullPath(Path.Combine(Application.dataPath, ".."));
		string[] files = { Path.Combine(folder, "screenshot0.png"), Path.Combine(folder, "screenshot1.png") };
		// Stale files are deleted first, so reading them proves the two presses wrote new ones,
		// numbered 0 and 1.
		Array.ForEach(files, File.Delete);
		Engine.ReleaseKey(KeyCode.F9);
		Engine.ReleaseKey(KeyCode.F9);
		foreach (string file in files)
		{
			byte[] png = File.ReadAllBytes(file);
			// A PNG stores width and height as big-endian 32-bit values at bytes 16 and 20, in the
			// IHDR chunk after the eight-byte signature.
			Assert.Equal(Screen.width * 2, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
			Assert.Equal(Screen.height * 2, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
			File.Delete(file);
		}
	}

	[Fact]
	public void DisableOnAwakeHidesItsObjectOnceItLoads ()
	{
		Boot();
		Load("game");
		Assert.False(Find("HiddenObject").activeSelf);
	}
}
