/*
 * When the player reaches this trigger, it spawns a new obstacle 6 units ahead and moves itself 4
 * to 4.5 units forward.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
	public GameObject obstacle;

    void OnTriggerEnter2D(Collider2D coll)
	{
        if(coll.tag == "Player")
		{
			Vector2 pos = new Vector2(transform.position.x + 6, transform.position.y);
			
			// Float overload, so with the trigger at x 10 the obstacle appears at 16 and the
			// trigger moves to between 14 and 14.5.
			Vector2 newPos = new Vector2(transform.position.x + Random.Range(4,4.5f), transform.position.y);
			
            Instantiate(obstacle,pos,Quaternion.identity);
			
            transform.position = newPos;
		}
	}
}
