/*
 * Turns the camera each frame to face the target, using the target's up direction as its own up.
 */
using UnityEngine;

public class CamLookAt : MonoBehaviour
{

    public Transform target;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;
    public bool smoothRotation = true;
    public float rotationDamping = 10.0f;
    private Transform _myTransform;

    void Start()
    {
        _myTransform = transform;
    }

    void Update()
    {
        if (smoothRotation)
        {
            var rotation = Quaternion.LookRotation(target.position - _myTransform.position, target.up);
            // Slerp moves a fraction deltaTime × rotationDamping of the way each frame, about 0.17
            // at 60 fps, so the camera eases toward the target.
            _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            _myTransform.LookAt(target, target.up);
        }
    }
}
