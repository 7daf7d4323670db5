// Stand-in for the billing SDK's payment manager, which can't be had here: no payment is ever made,
// so it reports nothing paid; only a test may take the network away.
using System;
using UnityEngine;

public class PaymentManagerDemo : MonoBehaviour
{
	public static PaymentManagerDemo instance;
	public PaymentSdk paymentSdk = new PaymentSdk ();

	void Awake ()
	{
		instance = this;
	}
}

public class PaymentSdk
{
	public bool isHaveInternet = true;
	public int TotalPrice = 0;
	// The payment limit that the limit tip shows.
	public int limitPrice = 30;
	// The payment result callback.
	public Action<int> callbackFunc = code => Debug.Log ("payment callback: " + code);

	// Unlocks nothing: no payment can be made here.
	public void getFreeVersion ()
	{
		Debug.Log ("getFreeVersion");
	}
}
