/*
 * Reads tilt input as the x value of the device accelerometer.
 */
using UnityEngine;

public class GravityController : MonoBehaviour
{
	//左右倾斜
	public float getSwingValue ()
	{
		return Input.acceleration.x;
	}
}
