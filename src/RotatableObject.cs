/*
 * Spins the object each frame by angleX, angleY and angleZ degrees per second about its local
 * axes, in Y, Z, X order.
 */
using UnityEngine;
class RotatableObject : MonoBehaviour
{
    public float angleX, angleY, angleZ;
    Transform thistransform;
    void Awake()
    {
        thistransform = GetComponent<Transform>();
    }
    void Update()
    {
        // If all three angles are zero or below, the object stays still.
        if (angleX > 0 | angleY > 0 | angleZ > 0)
        {
            thistransform.Rotate(Vector3.up, angleY * Time.deltaTime);
            thistransform.Rotate(Vector3.forward, angleZ * Time.deltaTime);
            thistransform.Rotate(Vector3.right, angleX * Time.deltaTime);
        }
    }
}
