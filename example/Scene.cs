/*
 * Builds a fresh scene for the menu and player car scripts and drives it from typed lines. The
 * constructor clears World, fills Menu's controls by reflection and by hand, keeps menu car 0 in
 * the scene, registers cars 1 to 9 as Resources prefabs, and adds the player car with hidden brake
 * lights. Start must follow construction. Do turns a line into driving input, a simulated trigger,
 * the back key or a reflective Menu call, and State flattens what is visible and stored into a
 * name-to-string map. PlayerPrefs and static fields outlive a Scene, so a new one sees the old
 * saves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the menu and map scenes hold for the scripts, with blank placeholder art, and turns
/// typed lines into button presses and driving input. The example and the tests share it.
/// </summary>
public class Scene
{
	public Menu menu;
	public PlayerCar playerCar;
	public RCC_CarControllerV3 carController;

	public Scene()
	{
		// Drops the previous scene's objects and coroutines so Start and State see only this one;
		// World.frame keeps counting.
		World.Clear();
		menu = new GameObject("Menu").AddComponent<Menu>();
		menu.packageName = "com.example.cargame";
		menu.colorGreen = new Color(0, 1, 0);
		menu.colorGrey = new Color(0.5f, 0.5f, 0.5f);

		// Each public GameObject, Text or Slider field of Menu gets a new object named after the
		// field, so State keys read like "textCash.text". The array fields have other types and
		// are filled below.
		foreach (FieldInfo f in typeof(Menu).GetFields())
		{
			if (f.FieldType == typeof(GameObject))
				f.SetValue(menu, new GameObject(f.Name));
			if (f.FieldType == typeof(Text))
				f.SetValue(menu, Text(f.Name));
			if (f.FieldType == typeof(Slider))
				f.SetValue(menu, new GameObject(f.Name).AddComponent<Slider>());
		}
		// New objects start shown, so these are hidden to open on the main panel.
		menu.panelOptions.SetActive(false);
		menu.panelGameModes.SetActive(false);
		menu.panelLicenses.SetActive(false);
		menu.buttonBuyCar.SetActive(false);

		menu.imageColorLock = new GameObject[7];
		menu.materialColors = new Material[7];
		for (int i = 0; i < 7; i++)
		{
			menu.imageColorLock[i] = new GameObject("imageColorLock[" + i + "]");
			menu.materialColors[i] = new Material { name = "color" + i };
		}
		menu.mapLocks = new GameObject[3];
		for (int i = 0; i < 3; i++)
			menu.mapLocks[i] = new GameObject("mapLocks[" + i + "]");
		menu.textScores = new Text[4];
		for (int i = 0; i < 4; i++)
			menu.textScores[i] = Text("textScores[" + i + "]");

		// Car n's body gets carMaterialIndex[n] + 1 blank slots, so a slot at that index exists
		// for the paint. Resources.Add takes cars 1 to 9 and their bodies out of World.objects
		// until the menu instantiates them. Only car 0 stays in the scene, hidden, with an extra
		// one-slot "parts" body.
		menu.cars = new GameObject[10];
		for (int n = 0; n < 10; n++)
		{
			GameObject car = new GameObject("MenuCar" + n);
			Body(car, "body" + n, Menu.carMaterialIndex[n] + 1);
			if (n == 0)
			{
				Body(car, "parts", 1);
				car.transform.position = new Vector3(0, 0.5f, 4);
				car.SetActive(false);
				menu.cars[0] = car;
			}
			else
			{
				Resources.Add("MenuCars/MenuCar" + n, car);
			}
		}

		// PlayerCar shares the controller's GameObject, so messages sent to that object reach
		// PlayerCar.
		carController = new GameObject("PlayerCar").AddComponent<RCC_CarControllerV3>();
		playerCar = carController.gameObject.AddComponent<PlayerCar>();
		playerCar.brakeLights = new GameObject("brakeLights");
		playerCar.brakeLights.transform.parent = carController.transform;
		playerCar.brakeLights.SetActive(false);

		new GameObject("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
	}

	Text Text(string name)
	{
		Text t = new GameObject(name).AddComponent<Text>();
		t.color = menu.colorGrey;
		return t;
	}

	static void Body(GameObject car, string name, int materialCount)
	{
		GameObject body = new GameObject(name);
		body.transform.parent = car.transform;
		Material[] m = new Material[materialCount];
		for (int i = 0; i < materialCount; i++)
			m[i] = new Material { name = "blank" };
		body.AddComponent<Renderer>().materials = m;
	}

	/// <summary>
	/// Calls Start on every behaviour, as the engine does when the scene loads.
	/// </summary>
	public void Start()
	{
		// Iterates a snapshot because a Start may add objects to World.objects, and changing a
		// list while iterating it throws. Hidden objects get Start too.
		foreach (GameObject g in World.objects.ToArray())
			g.SendMessage("Start");
	}

	/// <summary>
	/// One typed line: a Menu method with its control's value, brake, speed, pass or back.
	/// </summary>
	public void Do(string line)
	{
		// An empty line leaves command as "", which matches nothing and throws Unknown command. A
		// missing second word throws IndexOutOfRangeException.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = w.Length > 0 ? w[0] : "";
		// DeclaredOnly keeps inherited MonoBehaviour methods out. The keywords below are tested
		// before m, so they win over any Menu method of the same name.
		MethodInfo m = typeof(Menu).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (command == "brake")
			carController.brakeInput = float.Parse(w[1], CultureInfo.InvariantCulture);
		else if (command == "speed")
			carController.speed = float.Parse(w[1], CultureInfo.InvariantCulture);
		else if (command == "pass")
		{
			GameObject traffic = new GameObject("TrafficCar" + w[1]) { tag = "TrafficCarTrigger" };
			traffic.AddComponent<TrafficCarInfo>().id = int.Parse(w[1]);
			traffic.transform.position = new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), 0, 0);
			playerCar.gameObject.SendMessage("OnTriggerEnter", traffic.AddComponent<Collider>());
		}
		else if (command == "back")
			Input.Release(KeyCode.Escape);
		else if (m == null)
			throw new ArgumentException("Unknown command: " + line);
		else
		{
			// The sensitivity slider moves first, then calls its handler.
			if (command == "ChangeGyroSensitivity")
				menu.sliderSensitivity.value = float.Parse(w[1], CultureInfo.InvariantCulture);
			ParameterInfo[] p = m.GetParameters();
			// Only the first parameter is filled, from the second word: "SelectColor 3" passes int
			// 3 and "AccelerationAutoOnOff true" passes bool true. DoNotWrapExceptions lets Menu's
			// own exception message reach the caller.
			m.Invoke(menu, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { Convert.ChangeType(w[1], p[0].ParameterType, CultureInfo.InvariantCulture) }, null);
		}
	}

	/// <summary>
	/// What a player sees or the game holds now: each object shown or hidden, texts, sliders,
	/// body materials, StaticVariables, Engine.mapId and RCC_Settings.
	/// </summary>
	public Dictionary<string, string> State()
	{
		Dictionary<string, string> s = new Dictionary<string, string>();
		foreach (GameObject g in World.objects)
		{
			// Keys are object names, so when two objects share a name only the last one's entries
			// remain.
			s[g.name] = g.activeSelf ? "shown" : "hidden";
			Text t = g.GetComponent<Text>();
			if (t != null)
			{
				s[g.name + ".text"] = t.text;
				s[g.name + ".color"] = t.color == menu.colorGreen ? "green" : t.color == menu.colorGrey ? "grey" : t.color.ToString();
			}
			Slider slider = g.GetComponent<Slider>();
			if (slider != null)
				s[g.name + ".value"] = slider.value.ToString(CultureInfo.InvariantCulture);
			Renderer r = g.GetComponent<Renderer>();
			if (r != null)
				s[g.name + ".materials"] = string.Join(", ", Array.ConvertAll(r.materials, x => x.name));
		}
		foreach (FieldInfo f in typeof(StaticVariables).GetFields())
			s["StaticVariables." + f.Name] = Convert.ToString(f.GetValue(null), CultureInfo.InvariantCulture);
		s["Engine.mapId"] = "" + Engine.mapId;
		foreach (FieldInfo f in typeof(RCC_Settings).GetFields())
			s["RCC_Settings." + f.Name] = Convert.ToString(f.GetValue(RCC_Settings.Instance), CultureInfo.InvariantCulture);
		return s;
	}
}
