/*
 * When a ball leaves this paddle, it plays a hit sound, adds half the ball's x offset from the
 * paddle centre to its x velocity, and spawns a spark at the ball.
 */
using UnityEngine;

public class PaddleOpposite : MonoBehaviour
{
    public Transform sparkPrefab;

    public AudioClip audioHit;
    public AudioClip audioPowerup;
    public float tiltSpeed = 5;

    private Transform _myTransform;

    private void Start ()
    {
        _myTransform = transform;
    }

    private void OnCollisionExit(Collision collisionInfo)
    {
        audio.PlayOneShot(audioHit);
        Rigidbody myRigidbody = collisionInfo.rigidbody;
        // A ball 1 unit left of centre loses 0.5 from its x velocity.
        float xVelocity = (myRigidbody.position.x - _myTransform.position.x);
        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x + xVelocity/2, myRigidbody.velocity.y, myRigidbody.velocity.z);

        Instantiate(sparkPrefab, collisionInfo.transform.position, Quaternion.identity);
    }
}
