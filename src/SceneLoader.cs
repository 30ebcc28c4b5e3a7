/*
 * Shows the cursor on start and loads scenes by name.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
		void Start ()
		{
				Screen.showCursor = true;
		}

		public void Load (string scene)
		{
				Application.LoadLevel (scene);
		}

}
