/// <summary>
/// The kinds of props; their names make up the PlayerPrefs keys in PropManager.
/// </summary>
public enum PropType
{
	Magnet,
	Flyer,
	DoubleCoin,
	StartFlyer,
	Helmet,
	PlayTimeDoubleCoin
}
