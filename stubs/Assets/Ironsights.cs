// Stand-in for the first-person-shooter kit's aiming script: only its reload flag.
using UnityEngine;

public class Ironsights : MonoBehaviour
{
	public bool reloading;
}
