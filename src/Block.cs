/*
 * Breaks a block when the ball leaves it, or passes through it once its collider is a trigger. It
 * updates the win count and spawns an effect chosen by the block's own tag.
 */
using UnityEngine;

public class Block : MonoBehaviour
{

    public Transform explosionPrefab;
    public Transform ballPrefab;
    public Transform pointsPrefab;
    private Transform _myTransform;


    void Start()
    {
        _myTransform = transform;
    }


    void OnCollisionExit(Collision collisionInfo)
    {
        // Only Points and Pickup blocks count toward the win, matching the total BreakoutGame
        // counts in Awake.
        if (_myTransform.tag == "Points" || _myTransform.tag == "Pickup")
        {
            BreakoutGame.SP.HitBlock();

        }
        // Destroy takes effect at the end of the frame, so _myTransform can still be read below.
        Destroy(gameObject);

        if (_myTransform.tag == "Xball")
        {
            Instantiate(ballPrefab, _myTransform.position, Quaternion.identity);
        }
        else if (_myTransform.tag == "Points")
        {
            Quaternion tempRot = Quaternion.identity;
            tempRot.eulerAngles = new Vector3(0, 0, 90);
            Instantiate(pointsPrefab, new Vector3(_myTransform.position.x, 2.0f, _myTransform.position.z), tempRot);
        }
        else
        {
            if (_myTransform.tag == "Crush")
            {
                BreakoutGame.SP.CrushPowerToggle();
            }


            Instantiate(explosionPrefab, new Vector3(_myTransform.position.x, 2.0f, _myTransform.position.z), Quaternion.identity);
        }
    }


    /// <summary>
    /// Reached when crush power has made the block a trigger: the ball goes straight through and
    /// only an explosion is spawned.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (_myTransform.tag == "Points" || _myTransform.tag == "Pickup")
        {
            BreakoutGame.SP.HitBlock();

        }
        Destroy(gameObject);


        Instantiate(explosionPrefab, new Vector3(_myTransform.position.x, 2.0f, _myTransform.position.z), Quaternion.identity);

    }
}
