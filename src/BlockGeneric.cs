/*
 * Removes the block as the ball leaves contact and spawns an explosion where it stood, without any
 * scoring.
 */
using UnityEngine;

public class BlockGeneric : MonoBehaviour
{

    public Transform explosionPrefab;
    private Transform _myTransform;


    void Start()
    {
        _myTransform = transform;
    }


    void OnCollisionExit(Collision collisionInfo)
    {
        Destroy(gameObject);

        Instantiate(explosionPrefab, new Vector3(_myTransform.position.x, _myTransform.position.y, _myTransform.position.z), Quaternion.identity);
    }

}
