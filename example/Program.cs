// The start: a console host that does Unity's part. It loads preload, then runs one typed
// command a line, each followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1.0f / 60.0f;
	public const string Usage = "Commands: wait S, click Type.Method [arg], key KEY, fire [NAME], load SCENE, show";

	public static void Main(string[] args)
	{
		PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt");
		Scenes.Register();
		Engine.LoadScene("preload");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Can't read \"" + line.Trim() + "\" (" + e.Message + ") " + Usage);
			}
		}
	}

	public static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : null;
		KeyCode key;
		switch (words.Length == 0 ? "" : words[0])
		{
			case "wait":
				for (int frame = (int)Math.Round(float.Parse(argument) / FrameTime); frame > 0; frame--)
				{
					Engine.Frame(FrameTime);
				}
				break;
			case "click":
				Click(argument, words.Length > 2 ? words[2] : null);
				break;
			case "key":
				if (Enum.TryParse(argument, out key))
				{
					Input.Press(key);
					Engine.Frame(FrameTime);
					Input.Release(key);
					return;
				}
				Console.WriteLine("Unknown key " + argument);
				break;
			case "load":
				Application.LoadLevel(argument);
				break;
			case "show":
				foreach (GameObject obj in Engine.Objects.Where(o => o.transform.parent == null))
				{
					Show(obj, "", !obj.name.EndsWith("Canvas"));
				}
				break;
			case "fire":
				Fire(argument);
				break;
			case "":
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
		Engine.Frame(FrameTime);
	}

	// The player's shot: the weapon turns toward the named object, or fires where it points.
	private static void Fire(string target)
	{
		MonoBehaviour weapon = Active("WeaponBehavior");
		GameObject aim = target == null ? null : GameObject.Find(target);
		if (weapon == null || (target != null && aim == null))
		{
			Console.WriteLine(weapon == null ? "No weapon in hand" : "No active " + target + " in the scene");
			return;
		}
		if (aim != null)
		{
			weapon.transform.LookAt(aim.transform);
		}
		Engine.Send(weapon, "Fire");
	}

	// As a UI button's OnClick: the public method on the scene's active component of that type.
	private static void Click(string target, string argument)
	{
		string[] parts = target.Split('.');
		MonoBehaviour behaviour = Active(parts[0]);
		int number;
		if (behaviour == null)
		{
			Console.WriteLine("No active " + parts[0] + " in the scene");
		}
		else if (behaviour.GetType().GetMethod(parts[1]) == null)
		{
			Console.WriteLine("No public method " + parts[1] + " on " + parts[0]);
		}
		else if (argument == null)
		{
			Engine.Send(behaviour, parts[1]);
		}
		else
		{
			Engine.Send(behaviour, parts[1], int.TryParse(argument, out number) ? (object)number : argument);
		}
	}

	private static MonoBehaviour Active(string type)
	{
		return Engine.Active<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == type);
	}

	// The stand-in for the screen: each active object, where it stands in the world (the UI under a
	// Canvas aside), the player's hit points, the text of its Text and the sprite of its Image.
	private static void Show(GameObject obj, string indent, bool world)
	{
		Renderer renderer = obj.GetComponent<Renderer>();
		if (!obj.activeInHierarchy || (renderer != null && !renderer.enabled))
		{
			return;
		}
		UnityEngine.UI.Text text = obj.GetComponent<UnityEngine.UI.Text>();
		UnityEngine.UI.Image image = obj.GetComponent<UnityEngine.UI.Image>();
		FPSPlayer player = obj.GetComponent<FPSPlayer>();
		Console.WriteLine(indent + obj.name + (world ? " " + obj.transform.position : "") + (player == null ? "" : " hitPoints " + player.hitPoints.ToString("F1", CultureInfo.InvariantCulture)) + (text == null ? "" : " \"" + text.text + "\"") + (image == null || !image.enabled || image.sprite == null ? "" : " [" + image.sprite.name + "]"));
		foreach (Transform child in obj.transform)
		{
			Show(child.gameObject, indent + "  ", world);
		}
	}
}
