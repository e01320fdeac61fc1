/*
 * Swings the leg back and forth in FixedUpdate around a pivot level with its start position. It
 * keeps doing so until StopRotating freezes it and returns a signed angle from the start rotation.
 * Reset puts back the start pose and clears the flags so the swing can begin again. While paused
 * or stopped, the leg does not move.
 */
using UnityEngine;

public class LegScript : MonoBehaviour {

	private GameObject m_root;
	private GameObject m_player;
	private Transform m_camera;
	private RootScript m_root_script;

	private Quaternion m_start_rotation;
	private Vector2 m_start_position;
	private Vector2 m_player_start_position;
	private float m_player_x_diff;

	private bool m_flying;
	private bool m_rotating;
	private bool m_rotate_up = true;
	private bool m_collided;
	private bool m_stopped;
	private bool m_threshold_hack;
	private bool m_plane_thrown;
	private bool m_crash_sound_played;

	// Animal stuff
	private bool m_rabbit_triggered;
	private GameObject m_rabbit;

	private Vector2 m_rabbit_velocity;

	// Change changers
	private float m_rotation_speed = 175.0f, m_throw_speed = 160.0f, m_player_speed_multiplier = 97.0f;
	private Quaternion m_quat;

	// Audio
	private AudioSource m_crash_source;
	public AudioClip m_crash_sound;

	private Vector3 m_rotate_around;

	// Use this for initialization
	void Start () {
		m_root = GameObject.Find("root");

		m_root_script = m_root.GetComponent<RootScript>();

		m_start_position = transform.position;
		m_start_rotation = transform.rotation;
		m_quat = transform.rotation;
		m_rotating = true;

		m_crash_source = gameObject.GetComponent<AudioSource>();

		// Calculate where we want to rotate around
		Debug.Log("extents " + gameObject.renderer.bounds.extents.x);

		// The pivot x is the start x minus half the renderer's width, so the leg turns about that
		// edge of its bounds.
		float right = transform.position.x - gameObject.renderer.bounds.extents.x;
		m_rotate_around = new Vector3(right, transform.position.y, 0);
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// Don't move if we're stopped
		if (m_stopped || m_root_script.IsPaused())
			return;

		if (m_rotating)
		{
			// This is the unsigned angle between the start rotation and the current one, from 0 to
			// 180 degrees.
			float angle = Quaternion.Angle(m_quat, transform.rotation);

			if (m_rotate_up)
			{
				// Each step turns Time.deltaTime * 175 degrees, which is 3.5 degrees at a 0.02 s
				// step.
				transform.RotateAround(m_rotate_around, Vector3.forward * 90, Time.deltaTime * m_rotation_speed);

				if (angle >= 45.0f)
				{
					// Once the angle reaches 45, the direction flips. The flag stops a second flip
					// on the next step, while the angle is still at or above 45, and is cleared
					// once the angle falls below 45.
					if (!m_threshold_hack)
					{
						m_rotate_up = false;
						m_threshold_hack = true;
					}
				}
				else
				{
					m_threshold_hack = false;
				}
			}
			else
			{
				transform.RotateAround(m_rotate_around, Vector3.forward * -90, Time.deltaTime * m_rotation_speed);

				if (angle >= 45.0f)
				{
					if (!m_threshold_hack)
					{
						m_rotate_up = true;
						m_threshold_hack = true;
					}
				}
				else
				{
					m_threshold_hack = false;
				}
			}
		}
	}

	public float StopRotating()
	{
		// Calls after the first return 0.
		if (m_flying || !m_rotating )
			return 0.0f;

		m_rotating = false;

		float angle = Quaternion.Angle(m_quat, transform.rotation);
		// Euler z above 200 means the leg went the negative way round, and this returns a positive
		// angle. For example, z = 340 from an identity start gives +20, which CharacterScript's
		// Kick counts as level, since it lies between -15 and 15.
		if (transform.eulerAngles.z > 200.0f)		
			return angle;		
		else
			return -angle;
	}

	/// <summary>
	/// m_rotate_up and m_threshold_hack are kept, so the swing starts again in the direction it
	/// last had.
	/// </summary>
	public void Reset()
	{
		transform.position = m_start_position;
		transform.rotation = m_start_rotation;

		m_collided = false;
		m_stopped = false;
		m_rotating = true;
		m_plane_thrown = false;
		m_crash_sound_played = false;
		m_rabbit_triggered = false;
		m_rabbit = null;
	}

	void OnCollisionEnter2D(Collision2D coll) {

		m_collided = true;	
	}

	public bool WasThrown()
	{
		return m_plane_thrown;

	}
}
