/*
 * A panel that shows itself through UIManager and writes the given text into its info label.
 */
using UnityEngine;

public class ActivityDesUI : MonoBehaviour
{
	public UILabel info;

	public void refresh (string info)
	{
		UIManager.self.ShowPanel (gameObject, true);
		this.info.text = info;
	}
}
