using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine (destroying every object, which takes the music mediator's
/// listeners off the messenger) and drives the example's scenes with frames, keys and clicks.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest ()
	{
		Engine.Reset();
		SessionData.HasAlreadyCompletedGame = false;
		Scenes.Register();
	}

	/// <summary>Starts the game as the example does, up to the title screen's first frame.</summary>
	protected static void Boot ()
	{
		Application.LoadLevel("bootstrap");
		Engine.Run(3f / 60f);
	}

	/// <summary>Loads a scene and runs its first frame.</summary>
	protected static void Load (string scene)
	{
		Application.LoadLevel(scene);
		Engine.Run(2f / 60f);
	}

	protected static GameObject Find (string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

	protected static float Alpha (string name) =>
		Find(name).GetComponent<tk2dTextMesh>()?.color.a ?? Find(name).GetComponent<tk2dBaseSprite>().color.a;

	protected static MusicController Music () => Find("MusicController").GetComponent<MusicController>();

	protected static AudioSource[] Players () =>
		Engine.Objects.Where(o => o.transform.parent == Music().transform).Select(o => o.GetComponent<AudioSource>()).ToArray();

	protected static string Output (Action action)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
