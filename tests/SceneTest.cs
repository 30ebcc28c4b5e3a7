using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the example's start with its own PlayerPrefs file and reads what it printed.
public abstract class SceneTest : IDisposable
{
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private readonly string prefs = Path.GetTempFileName();

	protected SceneTest()
	{
		File.Delete(prefs);
		PlayerPrefs.Open(prefs);
		Scenes.Register();
		Time.timeScale = 1;
		GA.init();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Command(command);
		}
	}

	// Loads a mission as a returning player who has seen the first-time help.
	protected void StartMission(string scene)
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		GameManager.LoadMissionFromLevelEnd = false;
		Run("load " + scene);
	}

	// The Medal-tagged children of a mission button that show a won medal.
	protected static int MedalsWon(string button)
	{
		return Obj(button).transform.OfType<Transform>().Count(t => t.tag == "Medal" && t.GetComponent<UnityEngine.UI.Image>().sprite.name == "Medal_Won");
	}

	// Finds an object of the scene by name, active or not.
	protected static GameObject Obj(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : class
	{
		return Obj(name).GetComponent<T>();
	}
}
