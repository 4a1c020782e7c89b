/*
 * Slides the object's x back and forth between 0 and pongBounds times dir, leaving y and z
 * untouched.
 */
using UnityEngine;

public class MoveMe : MonoBehaviour
{
    private Transform _myTransform;

    public int dir = 1;
    public float pongBounds;

    private void Start()
    {
        _myTransform = transform;
    }

    
    private void Update()
    {
        // A dir of -1 mirrors the same path onto negative x.
        _myTransform.position = new Vector3(Mathf.PingPong(Time.time,pongBounds)*dir,
            _myTransform.position.y, _myTransform.position.z);
    }
}
