/*
 * Drives PlayerCar with typed brake, speed, pass and back lines and checks the brake lights,
 * near-miss scoring and the back key.
 */
using UnityEngine;
using Xunit;

public class PlayerCarTests : SceneTest
{
	[Fact]
	public void BrakeLightsFollowTheBrakeWithinATenthOfASecond()
	{
		scene.Do("brake 0.5");
		World.Run(0.1f);
		Assert.True(scene.playerCar.brakeLights.activeSelf);

		scene.Do("brake 0.1");
		World.Run(0.1f);
		Assert.False(scene.playerCar.brakeLights.activeSelf);
	}

	[Fact]
	public void NearMissScoresBySpeed()
	{
		int id = 1;
		// Speeds below 100 score 0, then 100, 150 and 200 from those speeds up. Ids 1 to 7 make
		// every pass a new car.
		foreach ((float speed, int score) in new[] { (99.9f, 0), (100f, 100), (149.9f, 100), (150f, 150), (199.9f, 150), (200f, 200), (250f, 200) })
		{
			StaticVariables.addScoreAmount = 0;
			Do("speed " + speed, "pass " + id++ + " 2.5");
			Assert.Equal(score, StaticVariables.addScoreAmount);
		}
		Assert.Equal(7, StaticVariables.lastTriggeredTrafficCarId);
		Assert.Equal(2.5f, StaticVariables.triggeredTrafficCarPositionX);
	}

	[Fact]
	public void TheSameTrafficCarScoresOnceInARow()
	{
		Do("speed 120", "pass 3 1");
		StaticVariables.addScoreAmount = 0;
		// A repeat of the last id scores 0. A pass by car 4 in between lets car 3 score 100 again.
		Do("pass 3 1");
		Assert.Equal(0, StaticVariables.addScoreAmount);

		Do("pass 4 -1");
		Assert.Equal(-1f, StaticVariables.triggeredTrafficCarPositionX);
		StaticVariables.addScoreAmount = 0;
		Do("pass 3 1");
		Assert.Equal(100, StaticVariables.addScoreAmount);
	}

	[Fact]
	public void BackShowsTheLoadedAdvertThenQuits()
	{
		// The first back uses the loaded advert; the second quits.
		Do("back");
		Assert.Contains("Advert shown", output.ToString());
		Assert.False(Application.hasQuit);

		Do("back");
		Assert.True(Application.hasQuit);
	}
}
