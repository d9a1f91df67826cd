/*
 * Moves the player character right each frame while the game runs and holds it on a ground line at
 * y -1.31. It slows while the screen is held and ends the game when it touches a razor. Score
 * triggers add a point through GameController.
 */
using System;
using UnityEngine;

public class StacheController : MonoBehaviour
{
	public float walkSpeed;
	public float slowSpeed;
	public ParticleSystem particles;
	public Animator anim;

	public AudioClip dieSound;
	public AudioClip shaveSound;
	public AudioClip scoreSound;

	public AudioClip sound_haha;

	public CameraZoom cam;

	void Start()
	{
		particles.renderer.sortingLayerName = "front";
		particles.renderer.sortingOrder = 11;
	}

	void Update()
	{
		if(GameController.hasStarted && !GameController.isGameOver)
		{
			// At or below the ground line it is snapped to -1.31 with gravity off so it stays
			// there; above it, gravity 6 pulls it down.
			if(transform.position.y <= -1.31f)
			{
				Vector2 pos = new Vector2(transform.position.x,-1.31f);
				transform.position = pos;
				rigidbody2D.gravityScale = 0;
			} else 
			{
				rigidbody2D.gravityScale = 6;
			}

			// Set by StopMoveController while a press is held.
			if(!StopMoveController.isTapped)
			{
				transform.Translate(Vector2.right * (walkSpeed * Time.deltaTime));
				anim.SetTrigger("run");
			} else
			{
				transform.Translate(Vector2.right * (slowSpeed * Time.deltaTime));
				anim.SetTrigger("fall");
			}
		} else if(transform.position.y <= -1.31f)
		{
			Vector2 pos = new Vector2(transform.position.x,-1.31f);
			transform.position = pos;
			rigidbody2D.gravityScale = 0;
		}
	}

	public void Die()
	{
		// Makes Die take effect once, and the isGameOver it sets is what GameController.Update
		// picks up to show the results.
		if(!GameController.isGameOver)
		{
			// Integer overload returns 0 to 3, so the sound plays for about one death in four.
			if(UnityEngine.Random.Range(0,4) == 0)
				Sounds.Play (dieSound);
			
			GameController.ShowAd ();
			AdMobUnityPlugin.ShowAds ();
			collider2D.enabled = false;
			GameController.isGameOver = true;
			rigidbody2D.gravityScale = 0;
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.tag == "razor")
		{
			particles.Emit(15);
			cam.Shake();
			GetComponent<SpriteRenderer>().enabled = false;
			Sounds.Play (shaveSound);
			Die ();
		} 

		if(coll.tag == "score")
		{
			GameController.UpdateScore();
			Sounds.Play (scoreSound);
			// Disables the touched score collider so each pickup adds one point.
			coll.collider2D.enabled = false;
			if(UnityEngine.Random.Range(0,5) == 0)
				Sounds.Play (sound_haha);
		}
	}
}
