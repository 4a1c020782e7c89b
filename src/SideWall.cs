/*
 * Spawns a spark when a ball leaves the wall and adds a random 1 to 3 units to its z velocity,
 * subtracting instead when the ball's z is below the previous contact's.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class SideWall : MonoBehaviour
{
    public Transform sparkPrefab;

    private float _prevPosZ;

    private void Update ()
    {
    }

    private void OnCollisionExit(Collision collisionInfo)
    {
        Instantiate(sparkPrefab, collisionInfo.transform.position, Quaternion.identity);

        // Ensure when the ball hits the wall, that it has a velocity in the other direction
        // i.e. for bounce

        Rigidbody myRigidbody = collisionInfo.rigidbody;

        float newRandomVelocity = Random.Range(1.0f,3.0f);

        // _prevPosZ starts at 0 and holds the last contact from any ball, so the push direction
        // depends on whichever ball hit before.
        if (_prevPosZ > collisionInfo.transform.position.z)
        {
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, myRigidbody.velocity.y, 
                myRigidbody.velocity.z - newRandomVelocity);
            
        }else{
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, myRigidbody.velocity.y, 
                myRigidbody.velocity.z + newRandomVelocity);
        }

        _prevPosZ = collisionInfo.transform.position.z;
    }
}
