/*
 * Title screen: Start initialises GA tracking, and the play button logs a start event and opens
 * level selection.
 */
using UnityEngine;



public class IntroScreen : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        Screen.fullScreen = false;
        GA.init();
	}

    public void OnBtnPlayClicked()
    {
        GA.instance.track("GameStart");
        Application.LoadLevel("LevelSelection");
    }
}
