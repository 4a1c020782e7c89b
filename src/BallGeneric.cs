/*
 * Moves a ball the same way as Ball but plays no sounds. It launches at a random x, accelerates
 * steadily, keeps its speed between minVelocity and maxVelocity, reports a loss outside the z
 * range and holds its height at 1.
 */
using UnityEngine;

public class BallGeneric : MonoBehaviour
{

    public float maxVelocity = 50.0f;
    public float minVelocity = 45.0f;
    private Transform _myTransform;

    void Awake()
    {
        _myTransform = transform;
        int startX = Random.Range(20, 25);
        rigidbody.velocity = new Vector3(startX, 0, 20); // I need this to start as soon as scene loads
    }

    void FixedUpdate()
    {
        rigidbody.velocity = rigidbody.velocity + rigidbody.velocity.normalized * 20.0f * Time.deltaTime;
    }


    void Update()
    {
        float currentVelocity = Vector3.Magnitude(rigidbody.velocity);

        // Over the cap the speed is scaled back to maxVelocity and under the floor it is scaled up
        // to minVelocity, with direction unchanged; for example, 40 becomes 45.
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

}
