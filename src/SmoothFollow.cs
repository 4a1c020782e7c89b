/*
 * Eases the object toward a point that sits height above and distance behind the target, measured
 * in the target's own frame.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    private Transform _myTransform;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;

    private void Start()
    {
        _myTransform = transform;
    }
    
	private void Update ()
    {
        Vector3 viewVector = target.TransformPoint(0.0f, height, -distance);
        // With damping 5 at 60 frames per second, about 8% of the remaining gap closes each frame.
        _myTransform.position = Vector3.Lerp(_myTransform.position, viewVector, Time.deltaTime*damping);
    }
}
