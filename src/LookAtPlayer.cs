using UnityEngine;

public class LookAtPlayer : MonoBehaviour
{
   
    public bool isCamera;
    Transform LookAtObject;

    [SerializeField]
    private float damp = 2f;
    // Update is called once per frame
    void Update()
    {
        // Searches again whenever the target is missing or inactive, which lets it pick up a
        // swapped car. The search costs a scene scan on every such frame, and finds none while
        // no car is active.
        if ((LookAtObject == null) || (LookAtObject.gameObject.activeSelf == false))
        {
            LookAtObject = FindObjectOfType<RCC_CarControllerV3>()?.transform;
        }
        else
        {
            LookAtCustom(LookAtObject);
        }

     }

    void LookAtCustom(Transform Target)
    {
        Vector3 v = Target.position - transform.position;
        // Flattening the direction keeps the rotation to yaw only. If the target is directly above
        // or below, the vector is zero.
        v.y = 0.0f;
        Quaternion rotation = Quaternion.LookRotation(v);
        if(!isCamera)
        {
            // Non-camera objects turn gradually with a rate of deltaTime times damp. A camera
            // snaps to the target at once.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damp);
        } else
        {
            transform.rotation = rotation;
        }
    }
}
