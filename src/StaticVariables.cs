/// <summary>
/// Values that the menu and the player car hand on to the game scene.
/// </summary>
public class StaticVariables
{
	public static int lastTriggeredTrafficCarId;
	public static float triggeredTrafficCarPositionX;
	public static int addScoreAmount;
	public static bool autoAcceleration;
}
