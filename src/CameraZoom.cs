using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the camera; Shake jolts it about for a moment, then puts it back where it was.
/// </summary>
public class CameraZoom : MonoBehaviour
{
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.1f;

	public void Shake()
	{
		StartCoroutine (DoShake ());
	}

	IEnumerator DoShake()
	{
		Vector3 start = transform.localPosition;
		for (float t = 0; t < shakeTime; t += Time.deltaTime) {
			transform.localPosition = start + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount));
			yield return null;
		}
		transform.localPosition = start;
	}
}
