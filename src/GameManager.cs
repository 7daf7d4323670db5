/*
 * Returns to the menu by setting the global state to Menu and showing the main UI.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager self;

	void Awake ()
	{
		self = this;
	}

	public void OnMenu ()
	{
		Master.gameState = GameState.Menu;
		UIManager.self.ShowPanel (UIManager.self.MainUI, true);
	}
}
