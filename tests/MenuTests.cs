/*
 * Runs Menu through typed lines on a fresh scene and checks saves, cash, texts, colours and
 * panels. Saves start empty, so the first load seeds them. Load rebuilds the scene to show what
 * carries over. SetCash adds to the total.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void FirstStartSeedsOnceAndShowsTheMenu()
	{
		// Seeded on first start: 2500 cash, car 0 owned with colour 0 on body and parts, only
		// colour 0 unlocked, and stats for every car up to car 9.
		Assert.Equal("2500", menu.textCash.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Car0BuyState"));
		Assert.True(menu.cars[0].activeSelf);
		Assert.Equal("color0", scene.State()["body0.materials"]);
		Assert.Equal("color0", scene.State()["parts.materials"]);
		Assert.False(menu.imageColorLock[0].activeSelf);
		Assert.True(menu.imageColorLock[1].activeSelf);
		Assert.Equal(215, menu.sliderMaxSpeedU.value);
		Assert.Equal("1000", menu.textNosUCash.text);
		Assert.Equal(menu.colorGreen, menu.textSensor.color);
		Assert.Equal(menu.colorGreen, menu.textAutoAccelerationOff.color);
		Assert.Equal("0", menu.textScores[0].text);
		Assert.Equal(444, PlayerPrefs.GetInt("Car9MaxSpeed"));
		Assert.Equal(20000, PlayerPrefs.GetInt("Car9MaxBraking"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car9Color0Buyed"));

		// Cash becomes 2500 - 500 = 2000. After Load both edited saves stand, so the second load
		// does not seed again.
		menu.SetCash(-500);
		PlayerPrefs.SetInt("Car9MaxSpeed", 1);
		Load();
		Assert.Equal("2000", menu.textCash.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Car9MaxSpeed"));
	}

	[Fact]
	public void BrowsingWrapsAndInstantiatesEachCarOnce()
	{
		// Left from car 0 wraps to car 9, cloned from its prefab at car 0's position. It is not
		// owned, so its price and Buy button show and the saved Car stays 0.
		Do("LoadLeftCar");
		GameObject car9 = menu.cars[9];
		Assert.Equal("MenuCar9(Clone)", car9.name);
		Assert.Equal(menu.cars[0].transform.position, car9.transform.position);
		Assert.False(menu.cars[0].activeSelf);
		Assert.Equal("589000", menu.textCarPrice.text);
		Assert.True(menu.buttonBuyCar.activeSelf);
		Assert.False(menu.buttonGameModes.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Car"));

		Do("LoadRightCar");
		Assert.False(car9.activeSelf);
		Assert.True(menu.cars[0].activeSelf);
		Assert.False(menu.buttonBuyCar.activeSelf);
		Assert.True(menu.buttonGameModes.activeSelf);

		Do("LoadLeftCar");
		// Coming back reuses the first clone. Three presses of right from car 9 go to cars 0, 1
		// and 2.
		Assert.Same(car9, menu.cars[9]);
		Assert.True(car9.activeSelf);
		Do("LoadRightCar", "LoadRightCar", "LoadRightCar");
		Assert.Equal("MenuCar2(Clone)", menu.cars[2].name);
		// Car 2 takes its paint in material slot 5.
		Assert.Equal("blank, blank, blank, blank, blank, color0", scene.State()["body2.materials"]);
	}

	[Fact]
	public void BuyingACarNeedsTheCashAndCountsTheCashDown()
	{
		// Buying car 1 with 2500 cash is refused and changes nothing.
		Do("LoadRightCar", "BuyCar");
		Assert.Equal(0, PlayerPrefs.GetInt("Car1BuyState"));
		Assert.True(menu.buttonBuyCar.activeSelf);
		Assert.Equal(2500, menu.GetCash());

		menu.SetCash(30000);
		scene.Do("BuyCar");
		// Cash becomes 32500. After a quarter second the text is still counting down between both
		// ends, and by 1.25 s it reads 6100, so car 1 cost 26400.
		World.Run(0.25f);
		int shown = int.Parse(menu.textCash.text);
		Assert.InRange(shown, 6101, 32499);
		World.Run(1);
		Assert.Equal("6100", menu.textCash.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Car1BuyState"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car"));
		Assert.False(menu.buttonBuyCar.activeSelf);
		Assert.True(menu.buttonGameModes.activeSelf);
	}

	[Fact]
	public void ALockedColourIsBoughtOnAnOwnedCarAndShownAgain()
	{
		// Car 0 is owned, so the locked colour 3 is bought for 1000 and applied to both materials.
		Do("SelectColor 3");
		Assert.Equal("color3", scene.State()["body0.materials"]);
		Assert.Equal("color3", scene.State()["parts.materials"]);
		Assert.False(menu.imageColorLock[3].activeSelf);
		Assert.Equal("1500", menu.textCash.text);
		Assert.Equal(1, PlayerPrefs.GetInt("Car0Color3Buyed"));

		// Reselecting a bought colour is free, and browsing away and back keeps it.
		Do("SelectColor 0", "SelectColor 3", "LoadRightCar", "LoadLeftCar");
		Assert.Equal("color3", scene.State()["body0.materials"]);
		Assert.Equal(1500, menu.GetCash());
	}

	[Fact]
	public void ColourIsOnlyPreviewedOnAnUnownedCarOrShortOfCash()
	{
		// On unowned car 1 the colour shows but stays locked. Leaving the car reverts it to colour
		// 0.
		Do("LoadRightCar", "SelectColor 2");
		Assert.Equal("color2", scene.State()["body1.materials"]);
		Assert.True(menu.imageColorLock[2].activeSelf);
		Do("LoadRightCar", "LoadLeftCar");
		Assert.Equal("color0", scene.State()["body1.materials"]);

		Do("LoadLeftCar");
		// With 900 left, below the 1000 that colour 3 cost, colour 4 is shown but not bought or
		// saved.
		menu.SetCash(-1600);
		Do("SelectColor 4");
		Assert.Equal("color4", scene.State()["body0.materials"]);
		Assert.True(menu.imageColorLock[4].activeSelf);
		Assert.Equal(900, menu.GetCash());
		Assert.Equal(0, PlayerPrefs.GetInt("Car0ColorSelected"));
	}

	[Fact]
	public void EachUpgradeAddsItsRateAndCostsItsLevel()
	{
		// Cash is 22500. Upgrades 0 to 3 cost 1000 each at level 1 and the second nitro level
		// costs 2000, 6000 in all, leaving 16500. The next-level prices read 3000 for nitro and
		// 2000 for torque.
		menu.SetCash(20000);
		Do("BuyUpgrade 0", "BuyUpgrade 1", "BuyUpgrade 2", "BuyUpgrade 3", "BuyUpgrade 3");
		Assert.Equal(215, PlayerPrefs.GetInt("Car0MaxSpeed"));
		Assert.Equal(2500, PlayerPrefs.GetInt("Car0MaxTorque"));
		Assert.Equal(8750, PlayerPrefs.GetInt("Car0MaxBraking"));
		Assert.Equal(60, PlayerPrefs.GetInt("Car0MaxNoS"));
		Assert.Equal(2, PlayerPrefs.GetInt("Car0MaxNoSU"));
		Assert.Equal(60, menu.sliderMaxNoS.value);
		Assert.Equal(70, menu.sliderMaxNoSU.value);
		Assert.Equal("3000", menu.textNosUCash.text);
		Assert.Equal("2000", menu.textTorqueUCash.text);
		Assert.Equal("16500", menu.textCash.text);
	}

	[Fact]
	public void UpgradesStopAtLevelFiveAndNeedTheCash()
	{
		// The second level, costing 2000, is refused at 1500.
		Do("BuyUpgrade 0", "BuyUpgrade 0");
		Assert.Equal(1, PlayerPrefs.GetInt("Car0MaxSpeedU"));
		Assert.Equal(1500, menu.GetCash());

		menu.SetCash(100000);
		// From 101500, levels 2 to 5 cost 2000 + 3000 + 4000 + 5000 = 14000. The fifth press does
		// nothing, and each level adds 35 to 180.
		Do("BuyUpgrade 0", "BuyUpgrade 0", "BuyUpgrade 0", "BuyUpgrade 0", "BuyUpgrade 0");
		Assert.Equal(5, PlayerPrefs.GetInt("Car0MaxSpeedU"));
		Assert.Equal(180 + 5 * 35, PlayerPrefs.GetInt("Car0MaxSpeed"));
		Assert.Equal("MAX", menu.textSpeedUCash.text);
		Assert.Equal(101500 - 14000, menu.GetCash());
	}

	[Fact]
	public void MapsAreBoughtShowTheirScoresAndLoad()
	{
		// Map 1 costs 10000: it is refused at 2500 and bought from 12500. Its lock is mapLocks[0].
		Do("BuyMap 1");
		Assert.True(menu.mapLocks[0].activeSelf);
		Assert.Equal(2500, menu.GetCash());

		menu.SetCash(10000);
		Do("BuyMap 1");
		Assert.False(menu.mapLocks[0].activeSelf);
		Assert.Equal(2500, menu.GetCash());
		// After reload only owned map 1 shows its saved score. Locked map 2 leaves its text empty.
		PlayerPrefs.SetInt("1Score", 1234);
		PlayerPrefs.SetInt("2Score", 99);
		Load();
		Assert.False(menu.mapLocks[0].activeSelf);
		Assert.True(menu.mapLocks[1].activeSelf);
		Assert.Equal("1234", menu.textScores[1].text);
		Assert.Equal("", menu.textScores[2].text);

		// Selecting map 2 sets Engine.mapId to 1 and loads build index 2.
		Do("SelectMap 2");
		Assert.Equal(1, Engine.mapId);
		Assert.Contains("Scene loaded: 2", output.ToString());
	}

	[Fact]
	public void GameModesPanelOpensAndCloses()
	{
		Do("ButtonGameModes");
		Assert.False(menu.panelMain.activeSelf);
		Assert.True(menu.panelGameModes.activeSelf);
		Do("CloseGameModes");
		Assert.True(menu.panelMain.activeSelf);
		Assert.False(menu.panelGameModes.activeSelf);
	}

	[Fact]
	public void OptionsButtonClosesLicencesFirstThenOptions()
	{
		Do("OpenClosePanelOptions");
		Assert.True(menu.panelOptions.activeSelf);
		Assert.False(menu.panelMain.activeSelf);
		Assert.False(menu.objectCash.activeSelf);

		// With licences open, the options button closes only the licences.
		Do("OpenLincenses", "OpenClosePanelOptions");
		Assert.False(menu.panelLicenses.activeSelf);
		Assert.True(menu.panelOptions.activeSelf);

		Do("OpenClosePanelOptions");
		Assert.False(menu.panelOptions.activeSelf);
		Assert.True(menu.panelMain.activeSelf);
		Assert.True(menu.objectCash.activeSelf);
	}

	[Fact]
	public void ControlIsHighlightedSetAndAppliedAtTheNextStart()
	{
		RCC_Settings settings = RCC_Settings.Instance;
		// Control 7 is the accelerometer. Control 2 is the steering wheel, which turns its text
		// green and the sensor text grey.
		Do("SelectControl 7");
		Assert.True(settings.useAccelerometerForSteering);
		Assert.False(settings.useSteeringWheelForSteering);
		Assert.Equal(menu.colorGrey, menu.textSensor.color);

		Do("SelectControl 2");
		Assert.Equal(menu.colorGreen, menu.textSteer.color);
		Assert.Equal(menu.colorGrey, menu.textSensor.color);
		Assert.False(settings.useAccelerometerForSteering);
		Assert.True(settings.useSteeringWheelForSteering);

		settings.useSteeringWheelForSteering = false;
		Load();
		Assert.True(settings.useSteeringWheelForSteering);
		Assert.Equal(menu.colorGreen, menu.textSteer.color);
	}

	[Fact]
	public void SensitivitySliderSetsTheGyroAndShowsOneDecimal()
	{
		// Scene.Do moves the slider first; the gyro value and the label follow it.
		Do("ChangeGyroSensitivity 1.5");
		Assert.Equal(1.5f, RCC_Settings.Instance.gyroSensitivity);
		Assert.Equal("1.5", menu.textSliderSensitivityRate.text);
	}

	[Fact]
	public void AutoAccelerationIsHighlightedSavedAndAppliedAtTheNextStart()
	{
		Do("AccelerationAutoOnOff true");
		Assert.True(StaticVariables.autoAcceleration);
		Assert.Equal(menu.colorGreen, menu.textAutoAccelerationOn.color);
		Assert.Equal(menu.colorGrey, menu.textAutoAccelerationOff.color);

		// Reload restores the value from PlayerPrefs. The default of 1 in the last check shows
		// that false is written as 0, not left unset.
		StaticVariables.autoAcceleration = false;
		Load();
		Assert.True(StaticVariables.autoAcceleration);
		Assert.Equal(menu.colorGreen, menu.textAutoAccelerationOn.color);

		Do("AccelerationAutoOnOff false");
		Assert.False(StaticVariables.autoAcceleration);
		Assert.Equal(0, PlayerPrefs.GetInt("AutoAcceleration", 1));
	}

	[Fact]
	public void LeaderboardsSignInFirstOnlyWhenNeeded()
	{
		// The first press signs in, which the stub answers a frame later, then shows the
		// leaderboard. The second press skips sign-in because Menu.logined stays true.
		Do("GPSLeaderboards");
		Assert.True(Menu.logined);
		Assert.Equal("Signed in\nLeaderboard shown\n", output.ToString());

		Do("GPSLeaderboards");
		Assert.Equal("Signed in\nLeaderboard shown\nLeaderboard shown\n", output.ToString());
	}

	[Fact]
	public void SuggestionOpensTheStoreListing()
	{
		Do("ButtonSuggestion");
		Assert.Contains("URL opened: market://details?id=" + menu.packageName, output.ToString());
	}
}
