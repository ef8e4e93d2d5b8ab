using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and a new scene, built and started as the example does.
/// </summary>
public abstract class SceneTest
{
	protected Scene scene;
	protected StringWriter output = new StringWriter();

	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		Menu.logined = false;
		Application.hasQuit = false;
		Console.SetOut(output);
		Load();
	}

	protected Menu menu
	{
		get { return scene.menu; }
	}

	/// <summary>
	/// Loads the scene again, keeping PlayerPrefs.
	/// </summary>
	protected void Load()
	{
		scene = new Scene();
		scene.Start();
		World.Run(1);
	}

	/// <summary>
	/// Typed lines, each followed by a second of frames, as in the example.
	/// </summary>
	protected void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			scene.Do(line);
			World.Run(1);
		}
	}
}
