/// <summary>
/// The game's settings for each shot: flash the phone's light, vibrate the phone. Both off by default.
/// </summary>
public class instant
{
	public static bool flash;
	public static bool vibrate;
}
