/*
 * Spins the pickup, drives it toward negative z in world space, flashes its colour between two
 * colours, pins its height at 3, and destroys it once z drops below 9.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour
{
    private Transform _myTransform;

    public Color colorStart = Color.blue;
    public Color colorEnd = Color.yellow;
    private float duration = 0.2f;
    private float _speed = 15;
    private float _spinRate = 150;



    private void Start ()
    {
        _myTransform = transform;
    }

    private void Update()
    {
        _myTransform.Rotate(Vector3.right * Time.deltaTime * _spinRate);

        // Go towards the paddle so they are guaranteed to hit - great power!!!
        _myTransform.Translate(new Vector3(0, 0, -1) * Time.deltaTime * _speed, Space.World);


        // PingPong over 0.2, divided by 0.2, gives a blend from 0 to 1, so the colour swings end
        // to end every 0.4 seconds.
        float lerp = Mathf.PingPong(Time.time, duration) / duration;
        _myTransform.renderer.material.color = Color.Lerp(colorStart, colorEnd, lerp);

        if (_myTransform.position.y != 3.0f)
        {
            _myTransform.position = new Vector3(_myTransform.position.x, 3.0f, _myTransform.position.z);
        }

        // destroy if missed, to prevent huge memory loss
        if (_myTransform.position.z < 9.0f)
        {
            Destroy(gameObject);
        }
    }
}
