/// <summary>
/// Holds the map that the menu selected for the game scene.
/// </summary>
public class Engine
{
	public static int mapId;
}
