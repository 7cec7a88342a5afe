/*
 * Spins this object every frame by rotateSpeed degrees about one local axis.
 */
using UnityEngine;

public class RotateCheckpoint : MonoBehaviour
{
    public bool rotateX;
    public bool rotateY;
    public bool rotateZ;
    public float rotateSpeed = 2f;
    void Start()
    {

    }
    void Update()
    {
        rotateMethod(); // call rotate method...
    }
    void rotateMethod()
    {// rotate object around x , y or z direction . . .
        // Only the first set flag, checked in X, Y, Z order, is used, and none set means no
        // rotation; the speed is per frame, not per second.
        if (rotateX)
        {
            transform.Rotate(rotateSpeed, 0, 0);
        }
        else if (rotateY)
        {
            transform.Rotate(0, rotateSpeed, 0);
        }
        else if (rotateZ)
        {
            transform.Rotate(0, 0, rotateSpeed);
        }
    }
}
