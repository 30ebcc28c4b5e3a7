// Stand-in for the GA analytics service: it prints each tracked event.
using UnityEngine;

public class GA
{
	public static GA instance;

	public static void init()
	{
		instance = new GA();
	}

	public void track(string eventName)
	{
		Debug.Log("GA: " + eventName);
	}

	public void track(string eventName, string label)
	{
		Debug.Log("GA: " + eventName + ", " + label);
	}

	public void track(string eventName, string label, float value)
	{
		Debug.Log("GA: " + eventName + ", " + label + " " + value);
	}
}
