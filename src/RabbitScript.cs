/*
 * A trigger zone that works like the dog. When a collider carrying AICharScript enters, the rabbit
 * passes itself and a velocity of (9, 3) to that script, turns on its walk animation and sinks
 * each frame. On exit it stops sinking and turns off the walk animation. Unlike the dog, the
 * rabbit has no pause check.
 */
using UnityEngine;

public class RabbitScript : MonoBehaviour {

	private Vector2 m_start_position;
	private bool m_triggered;

	// Use this for initialization
	void Start () {
		m_start_position = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_triggered)
			return;

		Vector2 pos = transform.position;
		pos.y -= Time.deltaTime;

		// A step that would go more than one unit below the start is skipped, so the rabbit stops
		// just above that limit.
		if (pos.y < m_start_position.y - 1.0f)
			return;

		transform.position = pos;
	}

	public void RabbitKick()
	{
		Animator anim = GetComponent<Animator>();
		if (anim)
		{
			anim.Play(Animator.StringToHash("rabbit_kick"));
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		AICharScript s = other.gameObject.GetComponent<AICharScript>();
		if (s)
		{
			m_triggered = true;

			Debug.Log("Rabbit Zone entered");

			Vector2 velocity = new Vector2();
			velocity.x = 9.0f;
			velocity.y = 3.0f;
			// The velocity sent here is the same fixed (9, 3) the dog sends.
			s.AnimalTriggerEntered(gameObject, velocity);

			// Start the animation to walk
			Animator anim = GetComponent<Animator>();
			if (anim)
			{
				anim.SetBool("rabbit_walk_bool", true);
			}
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		AICharScript s = other.gameObject.GetComponent<AICharScript>();
		if (s)
		{
			m_triggered = false;

			// Stop the animation to walk
			Animator anim = GetComponent<Animator>();
			if (anim)
			{
				anim.SetBool("rabbit_walk_bool", false);
			}

			Debug.Log("Rabbit Zone exited");
			s.AnimalTriggerExited();
		}
	}
}
