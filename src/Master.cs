/// <summary>
/// The global game mode, the current state and a previous state, held as static fields.
/// </summary>
public static class Master
{
	public static GameMode gameMode;
	public static GameState gameState;
	public static GameState preGameState;
}
