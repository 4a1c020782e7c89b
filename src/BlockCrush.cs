/*
 * Pulses the material between two colors, half a second each way, and spins the object 100 degrees
 * per second about z.
 */
using UnityEngine;

public class BlockCrush : MonoBehaviour
{
    public Color colorStart = Color.red;
    public Color colorEnd = Color.green;
    private float duration = 0.5f;
    private Transform _myTransform;

    void Start()
    {
        _myTransform = transform;
    }

    void Update()
    {
        float t = Mathf.PingPong(Time.time, duration) / duration;
        renderer.material.color = Color.Lerp(colorStart, colorEnd, t);
        _myTransform.Rotate(new Vector3(0f, 0f, 1f) * Time.deltaTime * 100.0f);
    }
}
