/*
 * Reacts when a collider carrying AICharScript enters its trigger. It hands that script itself and
 * a fixed velocity of (9, 3), starts the walk animation, and sinks a little each frame until exit
 * stops it. While root reports a pause, the sinking is held.
 */
using UnityEngine;

public class DogScript : MonoBehaviour {

	private Vector2 m_start_position;
	private bool m_triggered;
	private GameObject m_root;
	private RootScript m_root_script;

	// Use this for initialization
	void Start () {
		// Start needs an object named "root", because Update reads m_root_script every frame.
		m_root = GameObject.Find("root");
		m_start_position = transform.position;
		m_root_script = m_root.GetComponent<RootScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// Stop if we're paused
		if (!m_triggered || m_root_script.IsPaused())
			return;

		Vector2 pos = transform.position;
		pos.y -= Time.deltaTime;

		// A step that would go more than one unit below the start is dropped, not clamped. With a
		// start y of 0, a dog at -0.98 and a step of 0.03, y would reach -1.01, so the dog stays
		// at -0.98.
		if (pos.y < m_start_position.y - 1.0f)
			return;

		transform.position = pos;
	}

	public void DogKick()
	{
		Animator anim = GetComponent<Animator>();
		if (anim)
		{
			anim.Play(Animator.StringToHash("dog_kick"));
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		AICharScript s = other.gameObject.GetComponent<AICharScript>();
		if (s)
		{
			m_triggered = true;

			Debug.Log("Dog Zone entered");

			Vector2 velocity = new Vector2();
			velocity.x = 9.0f;
			velocity.y = 3.0f;
			s.AnimalTriggerEntered(gameObject, velocity);

			// Start the animation to walk
			Animator anim = GetComponent<Animator>();
			if (anim)
			{
				anim.SetBool("dog_walk_bool", true);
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
				anim.SetBool("dog_walk_bool", false);
			}

			Debug.Log("Dog Zone exited");
			s.AnimalTriggerExited();
		}
	}
}
