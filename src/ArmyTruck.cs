/*
 * Moves a truck backward along its local z axis while StopTruck is false, gaining speed each
 * frame; GameTimer clears StopTruck to release it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArmyTruck : MonoBehaviour
{
    public List<GameObject> Wheels;
    private float zOffset;
    public float Radius;
    public GameObject Explosion;
    public bool StopTruck;
    private float moveBy = 2.0f;

    public float MoveBy
    {
        get { return moveBy; }
        set { moveBy = value; }
    }

    public float ZOffset
    {
        get { return zOffset; }
        set { zOffset = value; }
    }

    void Update()
    {
        if (!StopTruck)
        {
            // zOffset works as the speed. With MoveBy 2 it reaches 2 units/s after one second and
            // 4 after two. It is never reset, so a truck that is stopped and released again
            // resumes at its old speed.
            zOffset += MoveBy * Time.deltaTime;

            transform.localPosition -= new Vector3(0.0f, 0.0f, zOffset * Time.deltaTime);
        }
    }
}
