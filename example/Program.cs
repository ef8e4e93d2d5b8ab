using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the scene, calls Start, then runs one second of frames after
/// each typed line and prints what changed.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene scene = new Scene();
		Dictionary<string, string> before = scene.State();
		scene.Start();
		string line = null;
		do
		{
			try
			{
				if (line != null)
					scene.Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
			World.Run(1);
			Dictionary<string, string> after = scene.State();
			foreach (KeyValuePair<string, string> p in after)
			{
				if (!before.TryGetValue(p.Key, out string old) || old != p.Value)
					Console.WriteLine(p.Key + ": " + p.Value);
			}
			before = after;
		}
		while (!Application.hasQuit && (line = Console.ReadLine()) != null);
	}
}
