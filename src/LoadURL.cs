/*
 * Opens a web page in a new browser tab by running JavaScript in the hosting page.
 */
using UnityEngine;

public class LoadURL : MonoBehaviour 
{
	public void OpenMiroNix()
	{
		Debug.Log("Open MiroNix.");
		Application.ExternalEval("window.open('http://www.mironix.example','_blank')");
	}

}
