/*
 * Plays a timed transition before a scene change. It clears the first-shot flag, waits 2 seconds,
 * hides the player weapons and shows the loading canvas. After another 1.5 seconds it starts an
 * asynchronous load of the named scene.
 */
using UnityEngine;
using System.Collections;

// A class to take care of the loading animations between levels.
public class LoadingScreen : MonoBehaviour 
{
	public string LevelToLoad;
	public Canvas LoadingCanvas;

	public GameObject PlayerWeapons;


	public void ChangePlayerPosition(string levelToLoad)
	{
		GameConstants.FirstShotFired = false;
		StartCoroutine(LoadScene(levelToLoad));
	}

	private IEnumerator LoadScene(string levelToLoad)
	{
		yield return new WaitForSeconds(2f);
		if(PlayerWeapons != null)
		{
			PlayerWeapons.SetActive(false);
		}

		if(LoadingCanvas != null)
		{
			LoadingCanvas.gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(1.5f);
		// The returned operation is not awaited; the scene switches when loading finishes.
		AsyncOperation asyncLevelLoad = Application.LoadLevelAsync(levelToLoad);
		yield return null;
	}
}
