/*
 * Shows a loading cover that hides itself after ten seconds if hide has not been called first.
 */
using UnityEngine;
using System.Collections;

public class ShotLoadingUI : MonoBehaviour
{
	private bool isShow;
	public void show()
	{
		gameObject.SetActive(true);
		isShow = true;
		StartCoroutine("closeAfterDelay");
	}

	private IEnumerator closeAfterDelay ()
	{
		yield return new WaitForSeconds(10);
		Debug.Log("closeAfterDelay");
		if(isShow)
			hide();
	
	}

	public void hide()
	{
		gameObject.SetActive(false);
		isShow = false;
	}
}
