/*
 * Moves the player's paddle along x from accelerometer tilt, lets the first touch after a short
 * delay spawn the ball while the shared game state is playing, toggles pause on Escape, and bends
 * the ball sideways as it leaves the paddle. Speed and dead zone come from saved preferences, with
 * speed raised in retro levels. Touching an object tagged PowerPoints destroys it and adds
 * power-up score.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Paddle : MonoBehaviour
{
    private float _moveSpeed;
    private float _deadZone;

    private Transform _myTransform;
    private bool _canSpawnBall;
    /// <summary>
    /// Counts down from 0.7 seconds; no ball can spawn until it reaches zero.
    /// </summary>
    float _ballTimer = 0.7f;


    public Transform sparkPrefab;

    public AudioClip audioHit;
    public AudioClip audioPowerup;
    public float max = 14;

    private void Start ()
    {
        _myTransform = transform;
        _canSpawnBall = true;
        _moveSpeed = PlayerPrefs.GetFloat("paddleSpeed");
        _deadZone = PlayerPrefs.GetFloat("paddleDeadZone");

        // Retro levels make the paddle 20% faster, so a saved 200 becomes 240.
        if (LevelMaster.isRetro)
        {
            _moveSpeed *= 1.2f;
        }
    }

    // Paddle control from the use of the accelerometer
    private void Update()
    {
        if (_ballTimer > 0.0f)
        {
            _ballTimer -= Time.deltaTime;
        }
        if (_canSpawnBall)
        {
            if (BreakoutGame.SP.gameState == BreakoutGameState.playing && _ballTimer <= 0.0f)
            {
                // Only a touch in its Began phase counts, and the break stops after the first one,
                // so a frame spawns at most one ball.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        _canSpawnBall = false;

                        BreakoutGame.SP.SpawnBall();
                        break;

                    }
                }
            }
        }

        Vector3 dir = Vector3.zero;
        // Tilt on the device's y axis drives x, and subtracting the dead zone shifts the neutral
        // point: a reading of -0.1 with a dead zone of 0.04 gives 0.1 - 0.04 = 0.06.
        dir.x = -Input.acceleration.y;
        dir.x -= _deadZone;

        // Normalizing caps the input at length 1, so the top speed is _moveSpeed units per second.
        if (dir.sqrMagnitude > 1.0f)
        {
            dir.Normalize();
        }

        dir *= Time.deltaTime;

        _myTransform.Translate(dir*_moveSpeed);
        // clamp paddle positions
        if (_myTransform.position.x <= -max || _myTransform.position.x >= max)
        {
            // An overshoot is pulled back to exactly -max or max.
            float clampPos = Mathf.Clamp(_myTransform.position.x, -max, max);
            _myTransform.position = new Vector3(clampPos, _myTransform.position.y, _myTransform.position.z);
        }

        // pause - to pause the game and once more to resume
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // only allow pause when the game is on play
            if (BreakoutGame.SP.gameState == BreakoutGameState.playing || BreakoutGame.SP.gameState == BreakoutGameState.pause)
            {
                // toggle
                if (BreakoutGame.SP.gameState == BreakoutGameState.pause)
                {
                    // Resuming goes back to playing.
                    Time.timeScale = 1.0f;
                    BreakoutGame.SP.gameState = BreakoutGameState.playing;
                }else{
                    // A timeScale of 0 freezes time-based motion until Escape sets it back to 1
                    // with the playing state.
                    Time.timeScale = 0.0f;
                    BreakoutGame.SP.gameState = BreakoutGameState.pause;
                }
            }
        }
    }

    // Collision Method to collide when hit by a power up
    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.tag == "PowerPoints")
        {
            audio.PlayOneShot(audioPowerup);
            Destroy(collisionInfo.gameObject);
            BreakoutGame.SP.PowerUpScore();
        }
    }

    // Collision Method for when the ball or object collides with the paddle
    private void OnCollisionExit(Collision collisionInfo)
    {
        audio.PlayOneShot(audioHit);
        Rigidbody myRigidbody = collisionInfo.rigidbody;
        // The ball gains half its x offset from the paddle centre, so a hit 2 units right of
        // centre adds 1 to its x velocity and edge hits angle outward.
        float xVelocity = (myRigidbody.position.x - _myTransform.position.x);
        myRigidbody.velocity = new Vector3(myRigidbody.velocity.x + xVelocity/2, myRigidbody.velocity.y, myRigidbody.velocity.z);

        Instantiate(sparkPrefab, collisionInfo.transform.position, Quaternion.identity);
    }
}
