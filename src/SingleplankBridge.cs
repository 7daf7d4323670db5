/*
 * Each frame in single-plank-bridge mode, reads the swing value from GravityController and clamps
 * it to [-1, 1]. It moves the pointer along x up to ±MaxOff and tilts the player's role up to 20
 * degrees.
 */
using UnityEngine;
public class SingleplankBridge : MonoBehaviour
{

	
	public float damp = 30;
	
	public float MaxOff = 183;

	public UISprite pointer;

	private GravityController gravityCtrl;
	private float curX;
	
	private float dir;
	// Use this for initialization
	void Start ()
	{
		gravityCtrl = GetComponent<GravityController> ();
	}
	void Init ()
	{
		// Init only resets damp, curX and dir; Update uses none of them but curX, which it
		// rewrites.
		damp = 50; 
		curX = 0;
		
		dir = 0;
	}
	// Update is called once per frame
	void Update ()
	{
		if (Master.gameMode == GameMode.SinglePlankBridge) {
			float v = gravityCtrl.getSwingValue ();
			v = Mathf.Clamp (v, -1, 1);
			Debug.Log(v);
			// E.g. v = 0.5 gives x = 91.5 and a -10 degree z rotation on the role.
			curX = v * MaxOff;
			curX = Mathf.Clamp (curX, -MaxOff, MaxOff);
			pointer.transform.localPosition = new Vector3 (curX, pointer.transform.localPosition.y, pointer.transform.localPosition.z);

			//微调玩家角度
			PlayerControl.self.role.transform.localRotation = Quaternion.Euler(0,0,-v*20) ;
		}
	}
}
