/*
 * Tests the example's reusable parts separately: colliders and sliced sprites stretched to a
 * tk2dCamera, TweenUtils fades and colour tweens over mixed element arrays, and the Messenger
 * event registry. Each test builds objects directly or boots the game, advances simulated time
 * with Engine.Run, and captures logged errors through Output.
 */
using System;
using Holoville.HOTween;
using UnityEngine;
using Xunit;

public class PartTests : SceneTest
{
	[Fact]
	public void BoxColliderStretchesToTheCameraPlusMarginAndAligns ()
	{
		Boot();
		Load("game");
		BoxCollider bounds = Find("ScreenBounds").GetComponent<BoxCollider>();
		Assert.Equal((new Vector3(1922f, 1082f, 1f), new Vector3(0f, 0f, 0f)), (bounds.size, bounds.center));

		var box = new GameObject("Box");
		box.transform.position = new Vector3(10f, 20f, 0f);
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.center = new Vector3(0f, 0f, 5f);
		BoxColliderStretchToScreen stretch = box.AddComponent<BoxColliderStretchToScreen>();
		Scenes.Set(stretch, "StretchMode", "Vertical", "AlignmentMode", "UpperLeft", "AlignToScreen", true);
		stretch.SetCameraAndUpdateCollider(Find("Camera").GetComponent<tk2dCamera>());
		// Vertical mode changes only the height; width and depth keep the BoxCollider default of
		// 1.
		Assert.Equal(new Vector3(1f, 1082f, 1f), collider.size);
		// The center is in local space: x is half the width minus the object's x, 0.5 - 10 = -9.5;
		// y is minus half the height minus its y, -541 - 20 = -561; z keeps the 5 set above.
		Assert.Equal(new Vector3(0.5f - 10f, -541f - 20f, 5f), collider.center);

		// Without a BoxCollider, the component only logs an error as it is added.
		string log = Output(() => new GameObject("NoBox").AddComponent<BoxColliderStretchToScreen>());
		Assert.Contains("[Error] BoxColliderStretchToScreen: No box collider attached!", log);
	}

	[Fact]
	public void SlicedSpriteStretchesToTheCameraOnItsAxes ()
	{
		Boot();
		Assert.Equal(new Vector2(1922f, 1082f), Find("Background").GetComponent<tk2dSlicedSprite>().dimensions);

		StretchSlicedSpriteToScreen stretch = null;
		// Assigning inside the lambda keeps the component for use after Output returns; added
		// before any camera is set, it logs an error but stays usable.
		string log = Output(() => stretch = new GameObject("Strip").AddComponent<StretchSlicedSpriteToScreen>());
		Assert.Contains("[Error] SpriteStretchToScreen: No camera set!", log);
		Scenes.Set(stretch, "StretchMode", "Horizontal");
		stretch.SetCameraAndUpdateSprite(Find("Camera").GetComponent<tk2dCamera>());
		// Horizontal mode fills only the width; the height stays 0.
		Assert.Equal(new Vector2(1922f, 0f), stretch.GetComponent<tk2dSlicedSprite>().dimensions);
	}

	[Fact]
	public void FadesKeepColourStaggerByIndexSkipBareObjectsAndCompleteOnce ()
	{
		tk2dTextMesh text = new GameObject("Text").AddComponent<tk2dTextMesh>();
		text.color = new Color(1f, 0f, 0f, 1f);
		tk2dSprite sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();
		sprite.color = new Color(0f, 1f, 0f, 1f);
		GameObject[] elements = { text.gameObject, new GameObject("Bare"), sprite.gameObject, new GameObject("BareLast") };
		int completed = 0;

		// Fades are staggered by index: at one second the text at index 0 is clear while the
		// sprite at index 2 is untouched, and the sprite is clear by three seconds; the bare
		// objects are skipped.
		TweenUtils.FadeElementsToZeroAlpha(elements, 1f, 1f, 0f, false, () => completed++);
		Engine.Run(1f);
		Assert.Equal(new Color(1f, 0f, 0f, 0f), text.color);
		Assert.Equal(1f, sprite.color.a);
		Engine.Run(2f);
		Assert.Equal(new Color(0f, 1f, 0f, 0f), sprite.color);
		// The callback runs once for the whole array, although the last element has nothing to
		// fade.
		Assert.Equal(1, completed);

		var blue = new Color(0f, 0f, 1f, 1f);
		// A colour tween sets the whole colour, so alpha returns to 1 with the blue.
		TweenUtils.ColorTweenElements(elements, blue, 1f, EaseType.EaseInOutSine, 0f, 0f, () => completed++);
		Engine.Run(1f);
		Assert.Equal((blue, blue, 2), (text.color, sprite.color, completed));

		// The instant fade zeroes only alpha, keeping the tweened blue.
		TweenUtils.InstantlyFadeElementsToZeroAlpha(elements);
		Assert.Equal((new Color(0f, 0f, 1f, 0f), new Color(0f, 0f, 1f, 0f)), (text.color, sprite.color));
		TweenUtils.FadeElementsToFullAlpha(elements, 1f, 0f, 0f, false, () => completed++);
		Engine.Run(1f);
		Assert.Equal(3, completed);
	}

	[Fact]
	public void OnlyTheTimeScaleIndependentFadeRunsWhilePaused ()
	{
		tk2dTextMesh text = new GameObject("Text").AddComponent<tk2dTextMesh>();
		tk2dSprite sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();
		TweenUtils.InstantlyFadeElementsToZeroAlpha(new[] { text.gameObject, sprite.gameObject });
		Time.timeScale = 0f;
		// The boolean decides whether the fade ignores Time.timeScale; with time stopped, only the
		// sprite's fade, passed true, reaches full alpha.
		TweenUtils.FadeElementsToFullAlpha(new[] { text.gameObject }, 1f, 0f, 0f, false, null);
		TweenUtils.FadeElementsToFullAlpha(new[] { sprite.gameObject }, 1f, 0f, 0f, true, null);
		Engine.Run(1f);
		Assert.Equal((0f, 1f), (text.color.a, sprite.color.a));
	}

	[Fact]
	public void ListenersHearBroadcastsUntilRemovedAndTheModeRulesUnheardOnes ()
	{
		string heard = null;
		int first = 0, second = 0;
		Callback<string> onPlay = track => heard = track;
		Callback onFirst = () => first++, onSecond = () => second++;
		// One event name can hold several callbacks, and a broadcast calls each of them.
		Messenger<string>.AddListener("PlayMusic", onPlay);
		Messenger.AddListener("StopAllMusic", onFirst);
		Messenger.AddListener("StopAllMusic", onSecond);
		Messenger<string>.Broadcast("PlayMusic", "title_screen");
		Messenger.Broadcast("StopAllMusic");
		Assert.Equal(("title_screen", 1, 1), (heard, first, second));

		Messenger.RemoveListener("StopAllMusic", onFirst);
		Messenger.Broadcast("StopAllMusic");
		Assert.Equal((1, 2), (first, second));

		// Unheard broadcasts pass in the default mode and are an error under REQUIRE_LISTENER.
		Messenger<string>.RemoveListener("PlayMusic", onPlay);
		// With no listener left, the broadcast reaches nothing and, in the default mode, raises no
		// error.
		Messenger<string>.Broadcast("PlayMusic", "other");
		Assert.Equal("title_screen", heard);
		// The mode is static, so the finally block restores the default even if the assertion
		// fails.
		Messenger.DefaultMode = MessengerMode.REQUIRE_LISTENER;
		try
		{
			Assert.Throws<InvalidOperationException>(() => Messenger<string>.Broadcast("PlayMusic", "other"));
		}
		finally
		{
			Messenger.DefaultMode = MessengerMode.DONT_REQUIRE_LISTENER;
		}
	}
}
