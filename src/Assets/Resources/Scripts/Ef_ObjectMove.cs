using UnityEngine;

public class Ef_ObjectMove : MonoBehaviour
{
	public float Speed = 1f;
	public Vector3 Direction = Vector3.right;

	// Update is called once per frame
	void Update ()
	{
		// Translate works in local space, so Direction follows the object's rotation.
		transform.Translate(Direction * Speed * Time.deltaTime);
	}
}
