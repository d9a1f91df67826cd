/*
 * Copies the press state it receives into a static flag that StacheController reads to slow the
 * run.
 */
using UnityEngine;

public class StopMoveController : MonoBehaviour
{
	public static bool isTapped = false;

	void OnPress(bool pressed)
	{
		isTapped = pressed;
	}
}
