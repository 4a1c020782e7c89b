/*
 * Spins the object about its local up axis at speed times dir degrees per second.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour
{
    private Transform _myTransform;

    public int dir = 1;
    public int speed = 50;

    private void Start()
    {
        _myTransform = transform;
    }

    private void Update()
    {
        _myTransform.Rotate(Vector3.up * Time.deltaTime * speed*dir);
    }
}
