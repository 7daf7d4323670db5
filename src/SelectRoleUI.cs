/*
 * Lets the player browse roles in the shop. Each role is a child of roles at index curRoleId - 1,
 * so ids run from 1 to the child count, which is stored in MaxRoles in Start. Each frame the
 * select button's sprite changes with whether the browsed role is the one RoleManager holds. Next
 * and previous play the current role's walk-out clip, swap in the neighbour and play its walk-in
 * clip followed by Idle. OnSelect commits the browsed id to RoleManager, and ShowRole and HideRole
 * are called from outside to show or hide the browsed role.
 */
using UnityEngine;
using System.Collections;

public class SelectRoleUI : MonoBehaviour
{
	public GameObject buttons;
	public GameObject roles;
	/// <summary>
	/// One-based: id 1 is child 0.
	/// </summary>
	public int curRoleId = 1;
	public static SelectRoleUI self;
	private int MaxRoles = 0;

	public UISprite selectBtn;

	void Awake ()
	{
		self = this;
	}

	// Use this for initialization
	void Start ()
	{
		// MaxRoles stays 0 until Start, so OnNext refuses to advance before then.
		MaxRoles = roles.transform.childCount;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Checked every frame, so the button also follows selections made elsewhere.
		if (curRoleId == RoleManager.self.roleId) {	
			selectBtn.spriteName = "77";
		} else {	
			selectBtn.spriteName = "76";
		}
	}

	public void ShowRole ()
	{
		// The role's object needs the "WalkIntoMirror" and "Idle" clips.
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject; 
		role.SetActive (true);
		role.animation.Play ("WalkIntoMirror");
		role.animation.PlayQueued ("Idle");

	}

	public void HideRole ()
	{
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject; 
		role.SetActive (false);
	}
	//----------------------下一个---------------

	void OnNext ()
	{
		// Stops at the last child; OnPre stops at id 1.
		if (curRoleId >= MaxRoles)
			return;
		StartCoroutine ("SwitchToNextRole");

	}
	IEnumerator SwitchToNextRole ()
	{
		// The outgoing role is picked before the id changes; the incoming one is picked after the
		// walk-out wait.
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject;
		// The id changes as the walk-out starts, so a second tap during it is bounded by the new role.
		curRoleId++;
		role.animation.Play ("WalkOutMirror");
		yield return new WaitForSeconds (role.animation ["WalkOutMirror"].length);
		role.SetActive (false);
		role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.SetActive (true);

		// Only moving forward plays the role music.
		MusicManager.self.PlayRoleMusic (true);
		role.animation.Play ("WalkIntoMirror");
		role.animation.PlayQueued ("Idle");

	}
	//----------------------上一个----------------
	void OnPre ()
	{
		// The previous role's walk-out is not stopped, so a tap during a switch starts a second
		// coroutine.
		if (curRoleId <= 1)
			return;
		StartCoroutine ("SwitchToPreRole");

	}

	IEnumerator SwitchToPreRole ()
	{
		GameObject role = roles.transform.GetChild (curRoleId - 1).gameObject;
		curRoleId--;
		role.animation.Play ("WalkOutMirror");
		yield return new WaitForSeconds (role.animation ["WalkOutMirror"].length);
		role.SetActive (false);
		role = roles.transform.GetChild (curRoleId - 1).gameObject;
		role.SetActive (true);

		role.animation.Play ("WalkIntoMirror");
		role.animation.PlayQueued ("Idle");

		
	}

	void OnSelect ()
	{
		// Only this call changes the chosen role; browsing alone does not.
		RoleManager.self.roleId = curRoleId;
	}

	void OnAttri ()
	{
		// Attribute view and CloseRoleInfo hide and show the button group.
		buttons.SetActive (false);
	}

	void CloseRoleInfo ()
	{
		buttons.SetActive (true);
	}
}
