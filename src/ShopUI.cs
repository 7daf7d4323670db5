/*
 * Switches the shop between role and prop views by opening and closing UIHouse's mirror and prop
 * parts and turning the role panel on or off. Back hides the browsed role and the shop, then
 * returns to the main view.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
	public GameObject RolePanel;
	public GameObject PropPanel;
	public UIHouse uiHouse;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnRole ()
	{
		uiHouse.CloseMirror ();
		uiHouse.CloseProp ();
		RolePanel.SetActive (true);
	}

	void OnProp ()
	{
		uiHouse.OpenMirror ();
		uiHouse.CloseProp ();
		RolePanel.SetActive (false);
	}

	void OnSkill ()
	{
		uiHouse.OpenMirror ();
		uiHouse.OpenProp ();
	}

	void OnPet ()
	{
	}

	void OnBack ()
	{
		uiHouse.CloseProp ();
		uiHouse.CloseMirror ();
		uiHouse.selectRole.HideRole ();
		// The browsed role is hidden before the shop closes.
		UIManager.self.ShowPanel (UIManager.self.ShopUI, false);
		UIManager.self.ShopBackMain();
	}
}
