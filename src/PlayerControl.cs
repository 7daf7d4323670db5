/*
 * Holds the current run's score, distance and coins, and moves the role object to fly. StartFly
 * raises the role to a height, and Update lowers it back to 0 once the fly time runs out.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	public static PlayerControl self;
	//本局的分数、距离、金币
	public int Score;
	public float Distance;
	public int PlayCoin;
	public GameObject role;
	public bool isFlying;
	private float flyTime;

	void Awake ()
	{
		self = this;
	}

	void Update ()
	{
		if (isFlying) {
			// The fly time counts down by frame time: a time of 5 at 60 frames per second lands
			// after about 300 frames.
			flyTime -= Time.deltaTime;
			if (flyTime <= 0) {
				SetHeight (0);
				isFlying = false;
			}
		}
	}

	public void StartFly (float height, float speed, float time, int type)
	{
		SetHeight (height);
		flyTime = time;
		isFlying = true;
	}

	void SetHeight (float y)
	{
		Vector3 pos = role.transform.localPosition;
		// Only y changes; x and z keep their values.
		role.transform.localPosition = new Vector3 (pos.x, y, pos.z);
	}
}
