/*
 * Puts this object's particles on the obstacles sorting layer at startup.
 */
using UnityEngine;

public class ParticleSort : MonoBehaviour
{
	void Awake()
	{
		GetComponent<ParticleSystem> ().renderer.sortingLayerName = "obstacles";
	}
}
