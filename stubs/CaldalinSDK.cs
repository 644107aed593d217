// Stand-in for the CaldalinSDK ad service: no ad is shown here.
using System;
using UnityEngine;

public class CaldalinSDK
{
	public static CaldalinSDK Instance = new CaldalinSDK ();

	public void UnityAd (Action onClosed)
	{
		Debug.Log ("Ad: none shown here");
		if (onClosed != null) onClosed ();
	}
}
