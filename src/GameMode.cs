/// <summary>
/// The two play modes, stored in Master.gameMode.
/// </summary>
public enum GameMode
{
	Normal,
	SinglePlankBridge
}
