/*
 * Moves the object's z back and forth between 0 and pongLength times dir, keeping x and y.
 */
using UnityEngine;

public class MoveMeUp : MonoBehaviour
{
    private Transform _myTransform;

    public int dir = 1;
    public int pongLength = 4;

    private void Start()
    {
        _myTransform = transform;
    }

    
    private void Update()
    {
        // With pongLength 4 and dir 1, z climbs to 4 and returns to 0 every 8 seconds.
        _myTransform.position = new Vector3(_myTransform.position.x, _myTransform.position.y,
            Mathf.PingPong(Time.time,pongLength)*dir);
    }
}
