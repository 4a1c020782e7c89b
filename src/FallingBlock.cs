using UnityEngine;

public class FallingBlock : MonoBehaviour
{
	Transform _myTransform;

	void Start ()
	{
		// get transform component
		_myTransform = transform;
	}
	
	/// <summary>
	/// Moves 25 units per second down and 25 along world z, spinning 50 degrees per second on each
	/// axis.
	/// </summary>
	void Update () 
	{
		// make object keep falling down
		_myTransform.Translate(new Vector3(0, -1, 1) * Time.deltaTime * 25.0f, Space.World);
		_myTransform.Rotate(new Vector3(1,1,1) * Time.deltaTime * 50);


		// destroy block once it has fallen off level
		if(_myTransform.position.y < -100) {
			Destroy(_myTransform.gameObject);
		}

	}
}
