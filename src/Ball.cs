/*
 * Launches the ball when the scene loads, speeds it up each physics step and clamps its speed into
 * the minVelocity to maxVelocity band each frame. It also pins the ball to y = 1, reports it lost
 * outside a z range and picks a hit sound by the tag of what it leaves.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{

    public float maxVelocity = 50.0f;
    public float minVelocity = 45.0f;
    private Transform _myTransform;

    public AudioClip audioBlock;
    public AudioClip audioWall;
    public AudioClip audioPlayer;

    void Awake()
    {
        _myTransform = transform;
        // Integer Random.Range excludes its upper bound, so x is 20 to 24. With z = 20 the start
        // speed is about 28 to 31, which the first Update raises to minVelocity.
        int startX = Random.Range(20, 25);
        rigidbody.velocity = new Vector3(startX, 0, 20); // I need this to start as soon as scene loads
    }

    void FixedUpdate()
    {
        // Adds 20 units per second squared along the current direction; Update then scales the
        // result back to maxVelocity.
        rigidbody.velocity = rigidbody.velocity + rigidbody.velocity.normalized * 20.0f * Time.deltaTime;
    }


    void Update()
    {
        float currentVelocity = Vector3.Magnitude(rigidbody.velocity);

        // Dividing by current/limit sets the magnitude to the limit without turning the ball: 60 /
        // (60/50) = 50, and 30 / (30/45) = 45.
        if (currentVelocity > maxVelocity)
        {
            float multiplier = currentVelocity / maxVelocity;
            rigidbody.velocity /= multiplier;


        }
        else if (currentVelocity < minVelocity)
        {
            float multiplier = currentVelocity / minVelocity;
            rigidbody.velocity /= multiplier;
        }

        // Past either z bound the ball is reported to BreakoutGame and removed.
        if (_myTransform.position.z <= 9 || _myTransform.position.z > 110)
        {
            BreakoutGame.SP.LostBall();
            Destroy(gameObject);
        }


        if (_myTransform.position.y != 1.0f)
        {
            _myTransform.position = new Vector3(_myTransform.position.x, 1, _myTransform.position.z);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        audio.PlayOneShot(audioBlock);
    }

    void OnCollisionExit(Collision collisionInfo)
    {
        switch (collisionInfo.gameObject.tag)
        {
            case "Pickup":
                audio.PlayOneShot(audioBlock);
                break;
            case "Points":
                audio.PlayOneShot(audioBlock);
                break;
            case "Wall":
                audio.PlayOneShot(audioWall);
                break;
            case "Crush":
                BreakoutGame.SP.PlayAudioPower();
                break;
            case "Xball":
                BreakoutGame.SP.PlayAudioPower();
                break;
            case "Player":
                audio.PlayOneShot(audioPlayer);
                break;
        }

    }

}
