/*
 * Runs the main menu. On first launch it seeds PlayerPrefs with starting cash, per-car stats and
 * the free car. After that it restores the saved car, colours, upgrades, control scheme and
 * unlocked maps into the UI. PlayerPrefs is the only store of progress: every purchase checks
 * GetCash, writes its flag or stat keys, and deducts through SetCash, while
 * TextCountDecreaseAnimation counts the cash label down. The field currentCar ties the car
 * carousel, colour locks and upgrade sliders together, so LoadColors, LoadCarColor and
 * LoadUpgrades are rerun whenever it changes. Control and auto-acceleration choices are pushed
 * into RCC_Settings and StaticVariables.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{

	/// <summary>
	/// Static, so a successful sign-in stays recorded for the rest of the session even when the
	/// menu scene is loaded again.
	/// </summary>
	public static bool logined = false;
	/// <summary>
	/// Set when the leaderboard is requested before sign-in; the authenticate callback reads it and
	/// then clears it.
	/// </summary>
	bool showLeaderboardOnLogin;

	public string packageName;

	public Text textCash;
	public GameObject objectCash;

	public GameObject[] imageColorLock;

	/// <summary>
	/// Each locked colour costs this much, and SelectColor charges it only when the current car is
	/// owned.
	/// </summary>
	int colorPrice = 1000;

	int currentCar;
	/// <summary>
	/// Per-car ownership flags, where 1 means owned, loaded from the Car{i}BuyState keys; only
	/// indices 0 to 9 are read or written.
	/// </summary>
	int[] carBuyState = new int[11];
	/// <summary>
	/// Indexed by currentCar; car 0 costs nothing because it is marked owned on first launch.
	/// </summary>
	int[] carPrices = new int[10] { 0, 26400, 24700, 34100, 37900, 45000, 64700, 26300, 343000, 589000 };
	/// <summary>
	/// Indexed by the MapId passed to BuyMap; map 0 is never locked by LoadMap.
	/// </summary>
	int[] mapPrices = new int[4] { 0, 10000, 50000, 100000 };

	/// <summary>
	/// Gives the slot in each car body's material array that holds the paint; for example, car 2 is
	/// repainted at slot 5 and car 0 at slot 0.
	/// </summary>
	public static int[] carMaterialIndex = { 0, 0, 5, 0, 0, 3, 0, 3, 0, 0 };

	/// <summary>
	/// Starting stats copied into PlayerPrefs for each car on first launch; after that the stored
	/// values, not these arrays, are what the menu reads and upgrades.
	/// </summary>
	int[] defaultMaxSpeed = new int[10] { 180, 225, 205, 305, 280, 200, 300, 240, 370, 444 };
	int[] defaultMaxTorque = new int[10] { 2200, 2400, 2350, 3000, 2700, 2300, 2900, 2550, 3700, 4400 };
	int[] defaultMaxBraking = new int[10] { 8000, 9000, 8500, 12000, 11000, 8500, 12000, 10000, 16000, 20000 };
	int[] defaultMaxNoS = new int[10] { 40, 40, 40, 40, 40, 40, 40, 40, 40, 40 };

	/// <summary>
	/// Each upgrade level adds one step to the matching stat; with five levels, max speed can rise
	/// by at most 5 × 35 = 175.
	/// </summary>
	int speedUpgradeRate = 35;
	int torqueUpgradeRate = 300;
	int brakingUpgradeRate = 750;
	int nosUpgradeRate = 10;

	public Text textCarPrice;
	public GameObject buttonBuyCar;
	public GameObject buttonGameModes;

	public GameObject[] cars;
	public Material[] materialColors;

	public Slider sliderSensitivity;
	public Text textSliderSensitivityRate;
	public Text textSensor;
	public Text textButton;
	public Text textSteer;
	public Text textAutoAccelerationOff;
	public Text textAutoAccelerationOn;

	public GameObject panelOptions;
	public GameObject panelMain;
	public GameObject panelGameModes;

	public Color colorGreen;
	public Color colorGrey;

	public GameObject panelLicenses;

	public GameObject[] mapLocks;
	public Text[] textScores;

	public Slider sliderMaxSpeed;
	public Slider sliderMaxSpeedU;
	public Slider sliderMaxTorque;
	public Slider sliderMaxTorqueU;
	public Slider sliderMaxBraking;
	public Slider sliderMaxBrakingU;
	public Slider sliderMaxNoS;
	public Slider sliderMaxNoSU;

	public Text textSpeedUCash;
	public Text textTorqueUCash;
	public Text textBrakingUCash;
	public Text textNosUCash;

	public static string[] GPSLeaderboardIds = { "LEADERBOARD_ID_1", "LEADERBOARD_ID_2", "LEADERBOARD_ID_3", "LEADERBOARD_ID_4" };

	void Start()
	{
		Init();
	}

	void Init()
	{
		AudioListener.volume = 1;

		// FirstInit stays 0 until this block finishes, so the defaults and the 2500 starting cash
		// are written once.
		if (PlayerPrefs.GetInt("FirstInit", 0) == 0)
		{
			for (int i = 0; i < 10; i++)
			{
				// Colour 0 is free on every car.
				PlayerPrefs.SetInt("Car" + i + "Color0Buyed", 1);

				PlayerPrefs.SetInt("Car" + i + "MaxSpeed", defaultMaxSpeed[i]);
				PlayerPrefs.SetInt("Car" + i + "MaxTorque", defaultMaxTorque[i]);
				PlayerPrefs.SetInt("Car" + i + "MaxBraking", defaultMaxBraking[i]);
				PlayerPrefs.SetInt("Car" + i + "MaxNoS", defaultMaxNoS[i]);
			}

			// Car 0 is the only car owned at the start.
			PlayerPrefs.SetInt("Car0BuyState", 1);
			SetCash(2500);

			PlayerPrefs.SetInt("FirstInit", 1);
		}

		// Applies the stored control scheme to RCC_Settings; LoadControl below applies it again
		// and also colours the labels.
		int control = PlayerPrefs.GetInt("Control", 0);
		ChangeControl(control);

		// Ownership has to be loaded before the carousel methods use carBuyState to choose between
		// the buy button and the play button.
		LoadCarBuyState();

		LoadCar();
		LoadCash();
		LoadControl();
		LoadAccelerationOptions();
		LoadMap();

		// Stopping StartAppBanner
		try {
			// Any exception here is caught and ignored, so a failing ad plugin does not stop the
			// menu from loading.
			StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
		}
		catch {
		}
	}

	/// <summary>
	/// Authentication completes asynchronously. The callback marks the session as logged in, opens
	/// the leaderboard if GPSLeaderboards asked for it, and clears that request on success or
	/// failure.
	/// </summary>
	public void GPSLogin()
	{
		try {
			Social.localUser.Authenticate((bool success) =>
			{
				if (success) {
					logined = true;
					if (showLeaderboardOnLogin) {
						Social.ShowLeaderboardUI();
					}
				} else {
					Debug.Log("Login failed");
				}
				showLeaderboardOnLogin = false;
			});
		}
		catch {
		}
	}

	public void GPSLeaderboards()
	{
		if (logined) {
			Social.ShowLeaderboardUI();
		} else {
			// Authenticate answers later, so its callback opens the leaderboard.
			showLeaderboardOnLogin = true;
			GPSLogin();
		}
	}

	public void ButtonSuggestion()
	{
		// Opens the store page for packageName through the market URI scheme.
		Application.OpenURL("market://details?id=" + packageName);
	}

	public void ButtonGameModes()
	{
		panelMain.SetActive(false);
		panelGameModes.SetActive(true);
	}

	public void SelectMap(int MapId)
	{
		// Engine.mapId is zero-based while the scene build index is MapId, so MapId 1 loads scene
		// 1 and sets mapId to 0.
		Engine.mapId = MapId - 1;
		SceneManager.LoadScene(MapId);
	}

	/// <summary>
	/// Map 0's score is always shown. Maps 1 to 3 have their lock hidden and their score shown only
	/// when Map{n}Buyed is 1. Because mapLocks is zero-based, map n uses mapLocks[n-1] but
	/// textScores[n].
	/// </summary>
	public void LoadMap()
	{
		textScores[0].text = "" + PlayerPrefs.GetInt("0Score", 0);

		for (int i = 0; i < 3; i++) {
			if (PlayerPrefs.GetInt("Map" + (i + 1) + "Buyed", 0) == 1) {
				mapLocks[i].SetActive(false);
				textScores[i + 1].text = "" + PlayerPrefs.GetInt((i + 1) + "Score", 0);
			}
		}
	}

	public void BuyMap(int MapId)
	{
		// Expects a MapId from 1 to 3. For example, with 10000 cash, MapId 1 costs 10000 and
		// succeeds, leaving 0; when cash is short, nothing happens.
		if (GetCash() >= mapPrices[MapId])
		{
			SetCash(-mapPrices[MapId]);
			PlayerPrefs.SetInt("Map" + MapId + "Buyed", 1);
			mapLocks[MapId - 1].SetActive(false);
		}
	}

	public void CloseGameModes()
	{
		panelMain.SetActive(true);
		panelGameModes.SetActive(false);
	}

	/// <summary>
	/// Car 0 already sits in the scene as cars[0]. Any other saved car is spawned from Resources at
	/// car 0's pose and stored in its slot so the carousel can reuse it. The three calls that
	/// follow must run afterwards because they all key off currentCar.
	/// </summary>
	public void LoadCar()
	{
		currentCar = PlayerPrefs.GetInt("Car", 0);

		if (currentCar != 0)
		{
			GameObject g = Instantiate(Resources.Load("MenuCars/MenuCar" + currentCar), cars[0].transform.position, cars[0].transform.rotation) as GameObject;
			cars[currentCar] = g;
		}
		else
		{
			cars[0].SetActive(true);
		}

		LoadColors();
		LoadCarColor();
		LoadUpgrades();
	}

	public void LoadCarBuyState()
	{
		for (int i = 0; i < 10; i++)
		{
			carBuyState[i] = PlayerPrefs.GetInt("Car" + i + "BuyState", 0);
		}
	}

	/// <summary>
	/// Steps the carousel forward, wrapping from 9 to 0. Each car prefab is created on its first
	/// visit and only reactivated after that. The saved Car key changes only when the new car is
	/// owned, so browsing locked cars keeps the last owned car as the selection.
	/// </summary>
	public void LoadRightCar()
	{
		cars[currentCar].SetActive(false);
		currentCar++;

		if (currentCar == 10)
			currentCar = 0;


		if (cars[currentCar] == null)
		{
			GameObject g = Instantiate(Resources.Load("MenuCars/MenuCar" + currentCar), cars[0].transform.position, cars[0].transform.rotation) as GameObject;
			cars[currentCar] = g;
		}
		else
		{
			cars[currentCar].SetActive(true);
		}

		if (carBuyState[currentCar] == 1)
			PlayerPrefs.SetInt("Car", currentCar);

		LoadColors();
		LoadCarColor();
		LoadUpgrades();

		// An unowned car swaps the play button for the buy button and shows its price.
		if (carBuyState[currentCar] == 0)
		{
			buttonBuyCar.SetActive(true);
			buttonGameModes.SetActive(false);
			LoadCarPrice();
		}
		else
		{
			buttonBuyCar.SetActive(false);
			buttonGameModes.SetActive(true);
		}

	}

	/// <summary>
	/// Works the same way as LoadRightCar but steps backward, wrapping from 0 to 9.
	/// </summary>
	public void LoadLeftCar()
	{
		cars[currentCar].SetActive(false);
		currentCar--;

		if (currentCar == -1)
			currentCar = 9;


		if (cars[currentCar] == null)
		{
			GameObject g = Instantiate(Resources.Load("MenuCars/MenuCar" + currentCar), cars[0].transform.position, cars[0].transform.rotation) as GameObject;
			cars[currentCar] = g;
		}
		else
		{
			cars[currentCar].SetActive(true);
		}

		if (carBuyState[currentCar] == 1)
			PlayerPrefs.SetInt("Car", currentCar);

		LoadColors();
		LoadCarColor();
		LoadUpgrades();

		if (carBuyState[currentCar] == 0)
		{
			buttonBuyCar.SetActive(true);
			buttonGameModes.SetActive(false);
			LoadCarPrice();
		}
		else
		{
			buttonBuyCar.SetActive(false);
			buttonGameModes.SetActive(true);
		}
	}

	void LoadCarPrice()
	{
		textCarPrice.text = "" + carPrices[currentCar];
	}

	public void BuyCar()
	{
		// The carBuyState check blocks buying a car that is already owned.
		if (GetCash() >= carPrices[currentCar] && carBuyState[currentCar] == 0)
		{
			carBuyState[currentCar] = 1;
			PlayerPrefs.SetInt("Car" + currentCar + "BuyState", 1);
			PlayerPrefs.SetInt("Car", currentCar);
			buttonBuyCar.SetActive(false);
			buttonGameModes.SetActive(true);
			// The animation is given the balance read before SetCash deducts the price, so it
			// counts down from the old balance to the new one.
			StartCoroutine(TextCountDecreaseAnimation(carPrices[currentCar], textCash, GetCash()));
			SetCash(-carPrices[currentCar]);
		}
	}

	public void LoadColors()
	{
		// Shows a lock over each of the seven colour buttons that the current car has not bought.
		for (int i = 0; i < 7; i++)
		{
			if (PlayerPrefs.GetInt("Car" + currentCar + "Color" + i + "Buyed", 0) == 0)
			{
				imageColorLock[i].SetActive(true);
			}
			else
			{
				imageColorLock[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Finds the body by the name body{currentCar}, copies its material array, replaces only the
	/// paint slot from carMaterialIndex, and assigns the whole array back, since Renderer.materials
	/// hands out a copy. For car 0, the object named parts is also repainted at slot 0.
	/// </summary>
	public void LoadCarColor()
	{
		int colorIndex = PlayerPrefs.GetInt("Car" + currentCar + "ColorSelected", 0);

		GameObject g = GameObject.Find("body" + currentCar);
		Material[] m = new Material[g.GetComponent<Renderer>().materials.Length];

		for (int i = 0; i < g.GetComponent<Renderer>().materials.Length; i++)
		{
			m[i] = g.GetComponent<Renderer>().materials[i];
		}

		m[carMaterialIndex[currentCar]] = materialColors[colorIndex];

		g.GetComponent<Renderer>().materials = m;

		if (currentCar == 0)
		{
			GameObject p = GameObject.Find("parts");
			Material[] mp = new Material[p.GetComponent<Renderer>().materials.Length];

			for (int i = 0; i < p.GetComponent<Renderer>().materials.Length; i++)
			{
				mp[i] = p.GetComponent<Renderer>().materials[i];
			}

			mp[0] = materialColors[colorIndex];
			p.GetComponent<Renderer>().materials = mp;
		}

	}

	/// <summary>
	/// Each stat has two sliders: the base slider shows the stored value and the U slider previews
	/// the value after one more upgrade. The next level costs (level + 1) × 1000, so level 2 shows
	/// 3000. At level 5 the price reads MAX and the preview slider is not updated.
	/// </summary>
	public void LoadUpgrades()
	{
		int maxSpeedUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxSpeedU", 0);
		int maxTorqueUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxTorqueU", 0);
		int maxBrakingUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxBrakingU", 0);
		int maxNoSUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxNoSU", 0);

		int maxSpeed = PlayerPrefs.GetInt("Car" + currentCar + "MaxSpeed", 0);
		int maxTorque = PlayerPrefs.GetInt("Car" + currentCar + "MaxTorque", 0);
		int maxBraking = PlayerPrefs.GetInt("Car" + currentCar + "MaxBraking", 0);
		int maxNoS = PlayerPrefs.GetInt("Car" + currentCar + "MaxNoS", 0);

		sliderMaxSpeed.value = maxSpeed;

		if (maxSpeedUpgrade < 5)
		{
			maxSpeed += speedUpgradeRate;
			sliderMaxSpeedU.value = maxSpeed;
			textSpeedUCash.text = "" + ((maxSpeedUpgrade + 1) * 1000);
		}
		else
		{
			textSpeedUCash.text = "MAX";
		}

		sliderMaxTorque.value = maxTorque;

		if (maxTorqueUpgrade < 5)
		{
			maxTorque += torqueUpgradeRate;
			sliderMaxTorqueU.value = maxTorque;
			textTorqueUCash.text = "" + ((maxTorqueUpgrade + 1) * 1000);
		}
		else
		{
			textTorqueUCash.text = "MAX";
		}

		sliderMaxBraking.value = maxBraking;

		if (maxBrakingUpgrade < 5)
		{
			maxBraking += brakingUpgradeRate;
			sliderMaxBrakingU.value = maxBraking;
			textBrakingUCash.text = "" + ((maxBrakingUpgrade + 1) * 1000);
		}
		else
		{
			textBrakingUCash.text = "MAX";
		}

		sliderMaxNoS.value = maxNoS;

		if (maxNoSUpgrade < 5)
		{
			maxNoS += nosUpgradeRate;
			sliderMaxNoSU.value = maxNoS;
			textNosUCash.text = "" + ((maxNoSUpgrade + 1) * 1000);
		}
		else
		{
			textNosUCash.text = "MAX";
		}

	}

	/// <summary>
	/// upgradeId 0 to 3 selects speed, torque, braking or NoS, and each branch follows the same
	/// steps. Level n costs n × 1000 and adds one rate step to the stored stat; for example, speed
	/// at level 1 and 215 becomes level 2 and 250 for 2000. Past level 5 only the MAX label is set,
	/// and only if cash covers the would-be price.
	/// </summary>
	public void BuyUpgrade(int upgradeId)
	{
		if (upgradeId == 0)
		{
			int maxSpeedUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxSpeedU", 0);
			maxSpeedUpgrade++;

			int maxSpeed = PlayerPrefs.GetInt("Car" + currentCar + "MaxSpeed", 0) + speedUpgradeRate;

			if (GetCash() >= (maxSpeedUpgrade * 1000))
			{
				if (maxSpeedUpgrade <= 5)
				{
					Debug.Log("Upgradedup" + maxSpeedUpgrade);
					PlayerPrefs.SetInt("Car" + currentCar + "MaxSpeed", maxSpeed);
					PlayerPrefs.SetInt("Car" + currentCar + "MaxSpeedU", maxSpeedUpgrade);
					// The animation starts from the balance before the deduction on the next line.
					StartCoroutine(TextCountDecreaseAnimation(1000 * maxSpeedUpgrade, textCash, GetCash()));
					SetCash(-1000 * maxSpeedUpgrade);
					// Refreshes the sliders and prices for the new level.
					LoadUpgrades();
				}
				else
				{
					textSpeedUCash.text = "MAX";
				}
			}
		}

		if (upgradeId == 1)
		{
			int maxTorqueUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxTorqueU", 0);
			maxTorqueUpgrade++;

			int maxTorque = PlayerPrefs.GetInt("Car" + currentCar + "MaxTorque", 0) + torqueUpgradeRate;

			if (GetCash() >= (maxTorqueUpgrade * 1000))
			{
				if (maxTorqueUpgrade <= 5)
				{
					PlayerPrefs.SetInt("Car" + currentCar + "MaxTorque", maxTorque);
					PlayerPrefs.SetInt("Car" + currentCar + "MaxTorqueU", maxTorqueUpgrade);
					StartCoroutine(TextCountDecreaseAnimation(1000 * maxTorqueUpgrade, textCash, GetCash()));
					SetCash(-1000 * maxTorqueUpgrade);
					LoadUpgrades();
				}
				else
				{
					textTorqueUCash.text = "MAX";
				}
			}
		}

		if (upgradeId == 2)
		{
			int maxBrakingUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxBrakingU", 0);
			maxBrakingUpgrade++;

			int maxBraking = PlayerPrefs.GetInt("Car" + currentCar + "MaxBraking", 0) + brakingUpgradeRate;

			if (GetCash() >= (maxBrakingUpgrade * 1000))
			{
				if (maxBrakingUpgrade <= 5)
				{
					PlayerPrefs.SetInt("Car" + currentCar + "MaxBraking", maxBraking);
					PlayerPrefs.SetInt("Car" + currentCar + "MaxBrakingU", maxBrakingUpgrade);
					StartCoroutine(TextCountDecreaseAnimation(1000 * maxBrakingUpgrade, textCash, GetCash()));
					SetCash(-1000 * maxBrakingUpgrade);
					LoadUpgrades();
				}
				else
				{
					textBrakingUCash.text = "MAX";
				}
			}
		}

		if (upgradeId == 3)
		{
			int maxNoSUpgrade = PlayerPrefs.GetInt("Car" + currentCar + "MaxNoSU", 0);
			maxNoSUpgrade++;

			int maxNoS = PlayerPrefs.GetInt("Car" + currentCar + "MaxNoS", 0) + nosUpgradeRate;

			if (GetCash() >= (maxNoSUpgrade * 1000))
			{
				if (maxNoSUpgrade <= 5)
				{
					PlayerPrefs.SetInt("Car" + currentCar + "MaxNoS", maxNoS);
					PlayerPrefs.SetInt("Car" + currentCar + "MaxNoSU", maxNoSUpgrade);
					StartCoroutine(TextCountDecreaseAnimation(1000 * maxNoSUpgrade, textCash, GetCash()));
					SetCash(-1000 * maxNoSUpgrade);
					LoadUpgrades();
				}
				else
				{
					textNosUCash.text = "MAX";
				}
			}
		}

	}

	/// <summary>
	/// Always previews the colour on the car first. It then buys the colour when the car is owned,
	/// the colour is locked and cash suffices, or simply saves the colour as the selection if it
	/// was already bought. A locked colour that cannot be bought stays a preview only, and
	/// LoadCarColor restores the saved colour on the next car change.
	/// </summary>
	public void SelectColor(int colorId)
	{
		GameObject g = GameObject.Find("body" + currentCar);
		Material[] m = new Material[g.GetComponent<Renderer>().materials.Length];

		for (int i = 0; i < g.GetComponent<Renderer>().materials.Length; i++)
		{
			m[i] = g.GetComponent<Renderer>().materials[i];
		}

		m[carMaterialIndex[currentCar]] = materialColors[colorId];

		g.GetComponent<Renderer>().materials = m;

		// parts
		if (currentCar == 0)
		{
			GameObject p = GameObject.Find("parts");
			Material[] mp = new Material[p.GetComponent<Renderer>().materials.Length];

			for (int i = 0; i < p.GetComponent<Renderer>().materials.Length; i++)
			{
				mp[i] = p.GetComponent<Renderer>().materials[i];
			}

			mp[0] = materialColors[colorId];
			p.GetComponent<Renderer>().materials = mp;
		}


		if (GetCash() >= colorPrice && PlayerPrefs.GetInt("Car" + currentCar + "Color" + colorId + "Buyed", 0) == 0 && carBuyState[currentCar] == 1)
		{
			imageColorLock[colorId].SetActive(false);
			PlayerPrefs.SetInt("Car" + currentCar + "Color" + colorId + "Buyed", 1);
			StartCoroutine(TextCountDecreaseAnimation(colorPrice, textCash, GetCash()));
			SetCash(-colorPrice);
			PlayerPrefs.SetInt("Car" + currentCar + "ColorSelected", colorId);

		}
		else if (PlayerPrefs.GetInt("Car" + currentCar + "Color" + colorId + "Buyed", 0) == 1)
		{
			PlayerPrefs.SetInt("Car" + currentCar + "ColorSelected", colorId);
		}

	}

	/// <summary>
	/// Adds a signed amount rather than setting a value: purchases pass negative prices and first
	/// launch passes +2500. Returns the new total but does not refresh textCash.
	/// </summary>
	public int SetCash(int cash)
	{
		int currentCash = GetCash();

		currentCash += cash;

		PlayerPrefs.SetInt("Cash", currentCash);

		return currentCash;
	}

	public int GetCash()
	{
		return PlayerPrefs.GetInt("Cash", 0);
	}

	public void LoadCash()
	{
		textCash.text = GetCash().ToString();
	}

	/// <summary>
	/// Counts the label down in 50 steps of count/50, one step every 0.01 s, then writes the exact
	/// final value to absorb integer truncation. For example, count 1000 from 5000 steps by 20 down
	/// to 4020 and then shows 4000.
	/// </summary>
	IEnumerator TextCountDecreaseAnimation(int count, Text text, int currentCount)
	{
		int lastCount = currentCount - count;

		int decrease = count / 50;

		for (int i = 0; i < 50; i++)
		{
			yield return new WaitForSeconds(0.01f);
			text.text = "" + (currentCount - (i * decrease));
		}

		text.text = "" + lastCount;
	}

	RCC_Settings RCCSettingsInstance;

	/// <summary>
	/// Caches RCC_Settings.Instance on first use.
	/// </summary>
	RCC_Settings RCCSettings
	{
		get
		{
			if (RCCSettingsInstance == null)
			{
				RCCSettingsInstance = RCC_Settings.Instance;
			}
			return RCCSettingsInstance;
		}
	}

	public void ChangeGyroSensitivity()
	{
		RCCSettings.gyroSensitivity = sliderSensitivity.value;
		// Shows the value with one decimal place.
		textSliderSensitivityRate.text = sliderSensitivity.value.ToString(".0");
	}

	/// <summary>
	/// Index 0 turns on accelerometer steering, 2 turns on steering-wheel steering, and 1 turns
	/// both off. Other values leave the settings unchanged.
	/// </summary>
	void ChangeControl(int index)
	{
		switch (index)
		{
			case 0:
				RCCSettings.useAccelerometerForSteering = true;
				RCCSettings.useSteeringWheelForSteering = false;
				break;
			case 1:
				RCCSettings.useAccelerometerForSteering = false;
				RCCSettings.useSteeringWheelForSteering = false;
				break;
			case 2:
				RCCSettings.useAccelerometerForSteering = false;
				RCCSettings.useSteeringWheelForSteering = true;
				break;
		}
	}

	/// <summary>
	/// Saves the choice, greys all three labels so only the matching one turns green, then applies
	/// the choice.
	/// </summary>
	public void SelectControl(int control)
	{
		PlayerPrefs.SetInt("Control", control);

		textSensor.color = colorGrey;
		textButton.color = colorGrey;
		textSteer.color = colorGrey;

		if (control == 0)
			textSensor.color = colorGreen;
		if (control == 1)
			textButton.color = colorGreen;
		if (control == 2)
			textSteer.color = colorGreen;

		ChangeControl(control);
	}

	/// <summary>
	/// Does the same as SelectControl, but reads the choice from PlayerPrefs instead of saving it.
	/// </summary>
	public void LoadControl()
	{
		int control = PlayerPrefs.GetInt("Control", 0);

		textSensor.color = colorGrey;
		textButton.color = colorGrey;
		textSteer.color = colorGrey;

		if (control == 0)
			textSensor.color = colorGreen;
		if (control == 1)
			textButton.color = colorGreen;
		if (control == 2)
			textSteer.color = colorGreen;

		ChangeControl(control);
	}

	/// <summary>
	/// One button cycles through three cases: it closes the licenses panel if that is open,
	/// otherwise it closes options back to the main panel, and otherwise it opens options. The cash
	/// display is hidden while options are open.
	/// </summary>
	public void OpenClosePanelOptions()
	{
		if (panelLicenses.activeInHierarchy) {
			panelLicenses.SetActive(false);
		}
		else if (panelOptions.activeInHierarchy) {
			objectCash.SetActive(true);
			panelOptions.SetActive(false);
			panelMain.SetActive(true);
		}
		else {
			objectCash.SetActive(false);
			panelOptions.SetActive(true);
			panelMain.SetActive(false);
		}
	}

	public void AccelerationAutoOnOff(bool state)
	{
		// Both labels are greyed first so that only the chosen one ends up green.
		textAutoAccelerationOff.color = colorGrey;
		textAutoAccelerationOn.color = colorGrey;

		if (state) {
			StaticVariables.autoAcceleration = true;
			PlayerPrefs.SetInt("AutoAcceleration", 1);
			textAutoAccelerationOn.color = colorGreen;
		}
		else {
			StaticVariables.autoAcceleration = false;
			PlayerPrefs.SetInt("AutoAcceleration", 0);
			textAutoAccelerationOff.color = colorGreen;
		}
	}

	public void LoadAccelerationOptions()
	{
		// A missing key or a value of 0 means auto-acceleration is off.
		if (PlayerPrefs.GetInt("AutoAcceleration", 0) == 0) {
			StaticVariables.autoAcceleration = false;
			textAutoAccelerationOff.color = colorGreen;
		}
		else {
			StaticVariables.autoAcceleration = true;
			textAutoAccelerationOn.color = colorGreen;
		}
	}

	public void OpenLincenses()
	{
		panelLicenses.SetActive(true);
	}
}
