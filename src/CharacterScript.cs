using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Drives the runner: taps inside a tap point raise its speed, and a kick decides between launching
/// the opponent and getting punched.
/// </summary>
public class CharacterScript : MonoBehaviour {

	public Transform m_camera;
	public GameObject m_root;
	public Transform m_player_tapped_prefab;
	public Transform m_ai_char;
	private AICharScript m_ai_script;
	private RootScript m_root_script;

	private Quaternion m_start_rotation;
	private Vector2 m_start_position;

	private bool m_move;

	/// <summary>
	/// Speed only grows during a run; Reset puts it back to m_min_velocity. A tap adds between 0.25
	/// and 4.0 on top.
	/// </summary>
	private float m_current_velocity, m_tap_add_min_velocity = 0.25f, m_tap_add_max_velocity = 4.0f,  m_min_velocity = 4.0f;

	private bool m_in_tap_trigger;

	/// <summary>
	/// Set while the runner overlaps the throw line; a kick only launches the opponent while this
	/// is true.
	/// </summary>
	private bool m_throw_line_trigger;

	private GameObject m_tap_object;

	/// <summary>
	/// FX objects created by taps, destroyed on Reset so they don't pile up between rounds.
	/// </summary>
	private List<Transform> m_spawned = new List<Transform>();
		
	// Sounds
	public AudioClip m_kick_1;
	public AudioClip m_kick_2;
	public AudioClip m_punch_1;
	public AudioClip m_miss;
	private AudioSource m_grunt_source;

	// Use this for initialization
	void Start () {
		// Saved so Reset can put the runner back where the scene placed it.
		m_start_position = transform.position;
		m_start_rotation = transform.rotation;
		m_current_velocity = m_min_velocity;

		m_grunt_source = gameObject.GetComponent<AudioSource>();
		m_ai_script = m_ai_char.GetComponent<AICharScript>();
		m_root_script = m_root.GetComponent<RootScript>();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Don't go if we're paused
		if (!m_move || m_root_script.IsPaused())
			return;

		// Always check the velocity
		if (transform.rigidbody2D.velocity.x < m_current_velocity)
			transform.rigidbody2D.velocity = new Vector2(m_current_velocity, 0.0f);
	}

	/// <summary>
	/// Guarded so a repeated move press doesn't re-run the camera and animation setup.
	/// </summary>
	public void StartMoving()
	{
		if (m_move)
			return;

		m_move = true;

		// Tell the camera to follow me now
		CameraPan camera = m_camera.gameObject.GetComponent<CameraPan>();
		camera.FollowObject(gameObject);

		// Play the animation to go
		PlayAnimation("player_run_bool");
	}

	public void StopMoving()
	{
		// Play the animation to stop
		PlayAnimation("player_idle_bool");
		transform.rigidbody2D.velocity = new Vector2(0.0f, 0.0f);

		m_move = false;
	}

	public void FlyBack()
	{
		StopMoving();

		// Play the animation for flying back
		PlayAnimation("player_punched_bool");
	}

	/// <summary>
	/// Clears every other state bool before setting the requested one, so only one animator state
	/// bool is ever true. A new state must be added to every branch.
	/// </summary>
	public void PlayAnimation(string name)
	{
		// Who wants to be a hard coder?
		Animator anim = GetComponent<Animator>();

		if (name == "player_idle_bool")
		{
			anim.SetBool("player_kick_bool", false);
			anim.SetBool("player_kick_low_bool", false);
			anim.SetBool("player_kick_level_bool", false);
			anim.SetBool("player_run_bool", false);
			anim.SetBool("player_punched_bool", false);
		}
		else if (name == "player_run_bool")
		{
			anim.SetBool("player_kick_bool", false);
			anim.SetBool("player_kick_low_bool", false);
			anim.SetBool("player_kick_level_bool", false);			
			anim.SetBool("player_idle_bool", false);
			anim.SetBool("player_punched_bool", false);
		}
		else if (name == "player_kick_bool")
		{
			anim.SetBool("player_idle_bool", false);
			anim.SetBool("player_run_bool", false);
			anim.SetBool("player_punched_bool", false);
			anim.SetBool("player_kick_low_bool", false);
			anim.SetBool("player_kick_level_bool", false);
			PlayKick();
		}
		else if (name == "player_kick_low_bool")
		{
			anim.SetBool("player_idle_bool", false);
			anim.SetBool("player_run_bool", false);
			anim.SetBool("player_punched_bool", false);
			anim.SetBool("player_kick_bool", false);
			anim.SetBool("player_kick_level_bool", false);
			PlayKick();
		}
		else if (name == "player_kick_level_bool")
		{
			anim.SetBool("player_idle_bool", false);
			anim.SetBool("player_run_bool", false);
			anim.SetBool("player_punched_bool", false);
			anim.SetBool("player_kick_low_bool", false);
			anim.SetBool("player_kick_bool", false);
			PlayKick();
		}
		else if (name == "player_punched_bool")
		{
			anim.SetBool("player_idle_bool", false);
			anim.SetBool("player_run_bool", false);
			anim.SetBool("player_kick_bool", false);
			anim.SetBool("player_kick_low_bool", false);
			anim.SetBool("player_kick_level_bool", false);
			PlayPunch();
		}

		// An unknown name still gets set to true, with no other bool cleared.
		anim.SetBool(name, true);
	}

	public void Reset()
	{
		// Play the idle animation
		PlayAnimation("player_idle_bool");

		m_tap_object = null;
		m_throw_line_trigger = false;
		m_in_tap_trigger = false;
		m_current_velocity = m_min_velocity;
		transform.position = m_start_position;
		transform.rotation = m_start_rotation;
		m_move = false;

		// Tap points are rebuilt each round because a used tap object is dropped once it has been
		// hit.
		m_root.GetComponent<TapPointGenerator>().CreatePoints();

		// Destroy is deferred to the end of the frame, so clearing the list right after is fine.
		for (int i = 0; i < m_spawned.Count; ++i)
				Destroy(m_spawned[i].gameObject);
		m_spawned.Clear();
	}

	public void TapTriggerEntered(GameObject go)
	{
		m_in_tap_trigger = true;
		m_tap_object = go;
	}

	public void TapTriggerExited()
	{
		m_in_tap_trigger = false;
		m_tap_object = null;
	}

	public void ThrowLineEntered()
	{
		m_throw_line_trigger = true;
	}

	/// <summary>
	/// Leaving the line without a kick counts as a foul; the flag check stops this firing after a
	/// kick that already cleared it.
	/// </summary>
	public void ThrowLineExited()
	{
		if (!m_throw_line_trigger)
			return;

		// We've missed, so this AI get's a point
		FlyBack();
		m_root_script.PlayerFouled();

		// Have the AI punch
		m_ai_char.GetComponent<AICharScript>().PlayAnimation("punch_bool");
		
		m_throw_line_trigger = false;
	}

	public void ForwardTapped()
	{
		// Don't go if we're paused
		if (!m_move || m_root_script.IsPaused())
			return;

		// Only taps inside a tap point speed the runner up; a tap object is used once and is
		// dropped after it pays out.
		if (m_in_tap_trigger && m_tap_object != null)
		{
			// Apply additional force
			Vector2 vel = transform.rigidbody2D.velocity;

			float halfWidth = m_tap_object.transform.collider2D.bounds.extents.x;
			float pointX = m_tap_object.transform.position.x;
			float playerX = transform.position.x;
			float diff = 0.0f;
			if (playerX < pointX)
				diff = pointX - playerX;
			else
				diff = playerX - pointX;

			// Closeness to the tap point centre as a percentage. With halfWidth 2 and diff 0.5,
			// percent is 25 and total 75. Past the edge, total stays at 0.
			float percent = (diff / halfWidth) * 100.0f;
			float total = 100.0f - percent;
			if (total < 0.0f)
				total = 0.0f;

			// Hack to make things more successful
			if (total >= 93.0f)
				total = 100.0f;

			// Maps total onto the add range: total 75 gives 0.75 * 3.75 + 0.25 = 3.06.
			float diffVelocity = m_tap_add_max_velocity - m_tap_add_min_velocity;
			float add = (float)(total * 0.01) * diffVelocity;
			add += m_tap_add_min_velocity;

			m_current_velocity += add;

			vel.x = m_current_velocity;
			transform.rigidbody2D.velocity = vel;

			// Remove the old tap thing to get ready to generate a new one
			m_tap_object = null;

			// FX
			Vector2 pos = new Vector2(transform.position.x, -6.55f);
			m_spawned.Add(Instantiate(m_player_tapped_prefab, pos, Quaternion.identity) as Transform);
		}
	}

	private void PlayKick()
	{
		// The upper bound of the int Range is exclusive, so this gives 1 or 2.
		int result = Random.Range(1, 3);
		if (result == 1)
		{
			m_grunt_source.clip = m_kick_1;
			m_grunt_source.Play();
		}
		else if (result == 2)
		{
			m_grunt_source.clip = m_kick_2;
			m_grunt_source.Play();
		}
	}

	private void PlayPunch()
	{
		m_grunt_source.clip = m_punch_1;
		m_grunt_source.Play();
	}

	private void PlayMiss()
	{
		m_grunt_source.clip = m_miss;
		m_grunt_source.Play();
	}

	public void Kick()
	{
		if (m_root_script.IsPaused())
			return;

		if (m_throw_line_trigger)
		{
			// We've kicked the plane, tell the AI to fly!
			m_ai_script.Launch();
			m_throw_line_trigger = false;

			// Stop movement
			StopMoving();

			// Based on the leg angle pick an animation
			float legAngle = m_root_script.GetLegAngle();

			// Negative leg angles pick the high kick and positive ones the low kick; the same
			// thresholds are used for hits and misses.
			if (legAngle < -15.0f)
				PlayAnimation("player_kick_bool");
			else if (legAngle > 15.0f)
				PlayAnimation("player_kick_low_bool");
			else
				PlayAnimation("player_kick_level_bool");
		}
		else
		{
			StopMoving();

			// Based on the leg angle pick an animation
			float legAngle = m_root_script.GetLegAngle();

			if (legAngle < -15.0f)
				PlayAnimation("player_kick_bool");
			else if (legAngle > 15.0f)
				PlayAnimation("player_kick_low_bool");
			else
				PlayAnimation("player_kick_level_bool");

			// Play the "miss sound"
			PlayMiss();

			// The player missed the kick, so we're getting punched
			m_root_script.PlayerMissed();

			// Clearing the flag after a miss stops ThrowLineExited from fouling a second time.
			m_throw_line_trigger = false;
		}
	}
}
