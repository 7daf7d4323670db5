/*
 * Shows and hides the parts of the house: the mirror, the prop view and the bear.
 */
using UnityEngine;

public class UIHouse : MonoBehaviour
{
	public GameObject mirror;
	public GameObject prop;
	public GameObject xiongDa;
	public SelectRoleUI selectRole;

	public void OpenMirror ()
	{
		mirror.SetActive (true);
	}

	public void CloseMirror ()
	{
		mirror.SetActive (false);
	}

	public void OpenProp ()
	{
		prop.SetActive (true);
	}

	public void CloseProp ()
	{
		prop.SetActive (false);
	}

	public void HideXiongDa ()
	{
		xiongDa.SetActive (false);
		// Hiding the bear also asks the role selector to show a role, so selectRole must be wired.
		selectRole.ShowRole ();
	}

	public void ShowXiongDa ()
	{
		xiongDa.SetActive (true);
	}
}
