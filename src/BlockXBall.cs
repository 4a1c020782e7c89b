/*
 * Pulses the material between magenta and blue by default, half a second each way, while spinning
 * 100 degrees per second about the y axis.
 */
using UnityEngine;

public class BlockXBall : MonoBehaviour
{
    public Color colorStart = Color.magenta;
    public Color colorEnd = Color.blue;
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
        _myTransform.Rotate(Vector3.up * Time.deltaTime * 100.0f);
    }
}
