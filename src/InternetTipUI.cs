/*
 * A tip panel that shows itself on Show and hides itself on the OnClose message.
 */
using UnityEngine;

public class InternetTipUI : MonoBehaviour
{
	public void Show ()
	{
		UIManager.self.ShowPanel (gameObject, true);
	}

	void OnClose ()
	{
		UIManager.self.ShowPanel (gameObject, false);
	}
}
