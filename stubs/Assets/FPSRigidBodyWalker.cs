// Stand-in for the first-person-shooter kit's movement script: it only marks the player.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour
{
}
