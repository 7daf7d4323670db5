//道具id，与SDK游戏日志中的道具id一致
public enum ItemType
{
	/// <summary>
	/// PlayerData.UseItem sends these values to the SDK as ints.
	/// </summary>
	StartFlyer = 1,
	PlaytimeDoubleCoin = 2
}
