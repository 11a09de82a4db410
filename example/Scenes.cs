// Builds each scene's objects in code, as the engine would read them from the scene files (which
// are not written): the game's components on named objects, with their [SerializeField] fields set
// as a scene sets them. Texts are placeholders and sprites have no art.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register ()
	{
		Engine.Scenes["bootstrap"] = Bootstrap;
		Engine.Scenes["title"] = Title;
		Engine.Scenes["instructions"] = Instructions;
		Engine.Scenes["credits"] = Credits;
		Engine.Scenes["game"] = Game;
	}

	/// <summary>Sets fields from pairs of name and value; an enum's value is its member's name.</summary>
	public static void Set (object component, params object[] namesAndValues)
	{
		for (int i = 0; i < namesAndValues.Length; i += 2)
		{
			FieldInfo field = component.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object value = namesAndValues[i + 1];
			field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, (string)value) : value);
		}
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component
	{
		var gameObject = new GameObject(name);
		gameObject.transform.parent = parent?.transform;
		return gameObject.AddComponent<T>();
	}

	static tk2dTextMesh Text (string name, string text, GameObject parent = null)
	{
		tk2dTextMesh textMesh = Add<tk2dTextMesh>(name, parent);
		textMesh.text = text;
		return textMesh;
	}

	static void Bootstrap ()
	{
		Add<BootstrapSceneController>("Bootstrap");
		Add<MusicControllerMediator>("MusicController");
		Add<ScreenshotTaker>("ScreenshotTaker");
	}

	static void Title ()
	{
		tk2dCamera camera = Add<tk2dCamera>("Camera");
		var holder = new GameObject("TitleAndLogoHolder");
		tk2dTextMesh prompt = Text("InstructionsText", "Click to start");
		prompt.gameObject.AddComponent<tk2dUIItem>();
		prompt.gameObject.AddComponent<BoxCollider>();
		prompt.gameObject.AddComponent<AudioSource>();
		prompt.gameObject.AddComponent<TitleScreenStartButton>();
		Set(Add<StretchSlicedSpriteToScreen>("Background"), "CameraToUse", camera, "StretchMode", "Both");
		Set(Add<TitleScreenSceneController>("TitleScreen"),
			"TitleText", Text("TitleText", "Title", holder),
			"CreditsAuthorsText", Text("CreditsAuthorsText", "A game by its authors"),
			"CreditsMusicText", Text("CreditsMusicText", "Music by its composer"),
			"InstructionsText", prompt,
			"CameraGlitch", camera.gameObject.AddComponent<GlitchEffect>(),
			"TitleAndLogoHolder", holder,
			"LogoBody", Add<tk2dSprite>("LogoBody", holder),
			"LogoStars", Add<tk2dSprite>("LogoStars", holder));
	}

	static void Instructions ()
	{
		Set(Add<InstructionsScreenSceneController>("InstructionsScreen"), "elementsToFade", new[]
		{
			Add<tk2dSprite>("InstructionsSprite").gameObject,
			Text("InstructionsText", "How to play").gameObject
		});
	}

	static void Credits ()
	{
		Add<tk2dCamera>("Camera");
		Set(Add<CreditsScreenSceneController>("CreditsScreen"),
			"Rabbit", Add<tk2dSprite>("Rabbit").gameObject,
			"RoleText", Text("RoleText", ""),
			"NameText", Text("NameText", ""));
	}

	/// <summary>No game script is in this code: the scene holds the pause menu and the screen components.</summary>
	static void Game ()
	{
		tk2dCamera camera = Add<tk2dCamera>("Camera");
		PauseMenuMediator pauseMenu = Add<PauseMenuMediator>("PauseMenu");
		Set(pauseMenu.GetComponent<PauseMenuController>(), "menuElements", new[]
		{
			Add<tk2dSlicedSprite>("PauseMenuBackground", pauseMenu.gameObject).gameObject,
			Text("PauseMenuText", "Paused: Escape returns, Q quits", pauseMenu.gameObject).gameObject
		});
		Set(Add<BoxCollider>("ScreenBounds").gameObject.AddComponent<BoxColliderStretchToScreen>(), "CameraToUse", camera, "StretchMode", "Both");
		Add<DisableOnAwake>("HiddenObject");
	}
}
