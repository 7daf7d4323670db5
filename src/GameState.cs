/// <summary>
/// The game states held in Master.gameState and Master.preGameState.
/// </summary>
public enum GameState
{
	Menu,
	Playing,
	Pause
}
