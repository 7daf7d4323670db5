/*
 * Shows the puzzle award panel through UIManager.
 */
using UnityEngine;

public class PuzzleManager : MonoBehaviour
{
	public static PuzzleManager self;

	void Awake ()
	{
		self = this;
	}

	public void ShowAwardPuzzle ()
	{
		UIManager.self.ShowPanel (UIManager.self.PuzzleUI, true);
	}
}
