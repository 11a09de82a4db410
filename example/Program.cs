// The start: it does the engine's part. It loads bootstrap, which goes on to title by itself, then
// reads commands on standard input, one a line, until the game quits or input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register();
		Application.LoadLevel("bootstrap");
		// Bootstrap loads, then loads title: both are there before the first command.
		Engine.Run(2f / 60f);
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			string argument = words.Length > 1 ? words[1] : "";
			float seconds;
			KeyCode key;
			switch (words.FirstOrDefault() ?? "")
			{
				case "":
					break;
				case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
					Engine.Run(seconds);
					break;
				case "key" when Enum.TryParse(argument, out key):
					Engine.ReleaseKey(key);
					break;
				case "click" when Engine.Objects.FirstOrDefault(o => o.name == argument)?.GetComponent<tk2dUIItem>() is tk2dUIItem item:
					item.Click();
					break;
				case "load":
					// As the editor's play button: the scene is there once the frame ends.
					Application.LoadLevel(argument);
					Engine.Run(0f);
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("Unknown command or name: " + line);
					break;
			}
		}
	}

	/// <summary>Prints each live object, its active state and its components' public fields.</summary>
	static void Show ()
	{
		foreach (GameObject gameObject in Engine.Objects)
		{
			Console.WriteLine(gameObject.name + (gameObject.activeSelf ? "" : " (inactive)"));
			foreach (Component component in gameObject.GetComponents<Component>())
			{
				var values = component.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
					.Where(member => member.DeclaringType.IsSubclassOf(typeof(Component)))
					.Select(member => member is FieldInfo field ? member.Name + " = " + field.GetValue(component)
						: member is PropertyInfo property ? member.Name + " = " + property.GetValue(component) : null)
					.Where(value => value != null);
				Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", values));
			}
		}
	}
}
