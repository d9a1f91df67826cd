/*
 * Spins the object about z by 3 degrees per frame, in a direction picked at random.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	private float amount;

	void Start ()
	{
		// Integer overload returns 0 or 1, giving an even split between the two directions.
		amount = Random.Range (0, 2) == 0 ? 3 : -3;
	}

	void Update ()
	{
		float angle = transform.eulerAngles.z;
		angle += amount;
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
	}
}
