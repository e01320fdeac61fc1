/*
 * Drives a thrown character that sits kinematic at its start pose until Launch. Launch fires only
 * when the character is not already flying or thrown and RootScript reports no foul; it then
 * enables physics, applies one force and torque from RootScript's leg data, and has CameraPan
 * follow it. After the first collision, FixedUpdate plays the crash sound and the landing
 * animation once each. When the body comes to rest, it either kicks the animal whose zone it is
 * in, as reported by the animal scripts through the trigger methods, or tells RootScript it
 * landed. Reset restores the start state.
 */
using UnityEngine;

public class AICharScript : MonoBehaviour {
  public GameObject m_root;
  public GameObject m_player;
  private bool m_rotate_up = true;
  private float m_rotation_speed = 175.0f;
  private float m_throw_speed = 140.0f;
  public Transform m_camera;
  private Quaternion m_start_rotation;
  private Vector2 m_start_position;
  private Vector2 m_player_start_position;
  private float m_player_x_diff;
  private float m_player_speed_multiplier = 87.0f;
  private RootScript m_root_script;
  private bool m_flying;
  private bool m_collided;
  private bool m_stopped;
  private bool m_threshold_hack;
  private bool m_plane_thrown;
  private bool m_crash_sound_played;
  private bool m_animal_triggered;
  private GameObject m_animal;
  private Vector2 m_animal_velocity;
  private Quaternion m_quat;
  private float m_torque = 8.0f;
  private AudioSource m_crash_source;
  public AudioClip m_crash_sound;
  private bool m_landed_played;
  private uint m_kick_num;

	// Use this for initialization
	void Start () {
    // The start pose captured here is what Reset restores, and the body stays kinematic so nothing
    // moves before Launch.
    m_start_position = transform.position;
    m_start_rotation = transform.rotation;
    m_quat = transform.rotation;
    rigidbody2D.isKinematic = true;
    m_player_start_position = m_player.transform.position;
    m_player_x_diff = m_start_position.x - m_player_start_position.x;
    m_crash_source = gameObject.GetComponent<AudioSource>();
    m_crash_source.clip = m_crash_sound;
    m_root_script = m_root.GetComponent<RootScript>();
  }

  void FixedUpdate() {
    // m_stopped is set only by a landing outside an animal zone and cleared only by Reset, so
    // after that landing this method does nothing until the next throw.
    if(m_stopped || m_root_script.IsPaused()) {
      return;
    }
    if(m_flying) {
      if(m_collided && !m_crash_sound_played) {
        m_crash_source.Play();
        m_crash_sound_played = true;
      }
      // The landing animation waits until the spin has settled inside the open range of -1 to 1
      // degrees per second.
      if(m_collided && !m_landed_played && rigidbody2D.angularVelocity < 1.0f &&
        rigidbody2D.angularVelocity > -1.0f) {
        Debug.Log("rigidbody2D.angularVelocity " + rigidbody2D.angularVelocity);
        PlayAnimation("landed_bool");
        m_landed_played = true;
      }
      if(m_collided) {
        // Rest counts only when both velocity components are exactly zero; any remaining drift
        // keeps this branch from running.
        if(transform.rigidbody2D.velocity.x == 0) {
          if(transform.rigidbody2D.velocity.y == 0) {
            if(m_animal_triggered) {
              Debug.Log("LANDED IN ANIMAL ZONE");
              DogScript dog_script = m_animal.GetComponent<DogScript>();
              // Looks for the animal's scripts in the order dog, bear, rabbit and kicks the first
              // one found; the count rises only when one of them exists.
              if(dog_script) {
                dog_script.DogKick();
                ++m_kick_num;
              } else {
                BearScript bear_script = m_animal.GetComponent<BearScript>();
                if(bear_script) {
                  bear_script.BearKick();
                  ++m_kick_num;
                } else {
                  RabbitScript rabbit_script =
                    m_animal.GetComponent<RabbitScript>();
                  if(rabbit_script) {
                    rabbit_script.RabbitKick();
                    ++m_kick_num;
                  }
                }
              }
              // From the second kick on, every further rest in a zone calls KickGoalReached again,
              // since the count is cleared only by Reset.
              if(m_kick_num > 1) {
                m_root.GetComponent<RootScript>().KickGoalReached();
              }
              // Sends the body off again with the velocity the animal supplied, such as (9, 3)
              // from the bear, even when no known animal script was found.
              transform.rigidbody2D.velocity = m_animal_velocity;
            } else {
              m_flying = false;
              m_stopped = true;
              Debug.Log("LANDED");
              m_root_script.AILanded();
            }
          }
        }
      }
    }
  }

  void LateUpdate () {

  }

  public void Launch() {
    if(m_flying || m_plane_thrown) {
      return;
    }
    if(m_root_script.GetPlayerFouled()) {
      return;
    }
    Vector3 leg_vector = m_root_script.GetLegVector();
    float leg_angle = m_root_script.GetLegAngle();
    m_plane_thrown = true;
    m_flying = true;
    CameraPan cam_pan = m_camera.gameObject.GetComponent<CameraPan>();
    cam_pan.FollowObject(gameObject);
    rigidbody2D.isKinematic = false;
    // The force is the leg vector scaled by 140, plus the same vector scaled by the player's
    // horizontal speed times 87. For example, leg (1, 0.5) and player speed 2 give (140, 70) +
    // (174, 87) = (314, 157).
    Vector3 vec = leg_vector * m_throw_speed;
    Vector3 velocity_vec = leg_vector * (m_player.transform.rigidbody2D.velocity.x *
      m_player_speed_multiplier);
    vec += velocity_vec;
    transform.rigidbody2D.AddForce(new Vector2(vec.x, vec.y));
    Debug.Log("Force " + vec.x + " " + vec.y);
    Debug.Log("ANGLE " + leg_angle);
    rigidbody2D.AddTorque(leg_angle * m_torque);
    PlayAnimation("fly_bool");
  }

  /// <summary>
  /// Reset also ends a throw still in flight, so the next Launch is gated by m_plane_thrown alone.
  /// </summary>
  public void Reset() {
    m_flying = false;
    transform.position = m_start_position;
    transform.rotation = m_start_rotation;
    transform.rigidbody2D.velocity = new Vector2(0, 0);
    rigidbody2D.isKinematic = true;
    m_collided = false;
    m_stopped = false;
    m_plane_thrown = false;
    m_crash_sound_played = false;
    PlayAnimation("idle_bool");
    m_landed_played = false;
    m_animal_triggered = false;
    m_animal = null;
    m_kick_num = 0;
  }

  void OnCollisionEnter2D(Collision2D coll) {
    Debug.Log("COLLIDED");
    m_collided = true;
  }

  public bool WasThrown() {
    return m_plane_thrown;
  }

  public void PlayAnimation(string name) {
    Animator anim = GetComponent<Animator>();
    // Each known state clears the other three animator bools before the chosen one is set, so only
    // one of them stays true; an unknown name only sets its own bool.
    if(name == "idle_bool") {
      anim.SetBool("punch_bool", false);
      anim.SetBool("fly_bool", false);
      anim.SetBool("landed_bool", false);
    } else if(name == "punch_bool") {
      anim.SetBool("fly_bool", false);
      anim.SetBool("idle_bool", false);
      anim.SetBool("landed_bool", false);
    } else if(name == "fly_bool") {
      anim.SetBool("idle_bool", false);
      anim.SetBool("punch_bool", false);
      anim.SetBool("landed_bool", false);
    } else if(name == "landed_bool") {
      anim.SetBool("idle_bool", false);
      anim.SetBool("punch_bool", false);
      anim.SetBool("fly_bool", false);
    }
    anim.SetBool(name, true);
  }

  public void AnimalTriggerEntered(GameObject animal, Vector2 velocity) {
    // The zone state is kept until AnimalTriggerExited or Reset, and its velocity is applied each
    // time the body comes to rest inside the zone.
    m_animal_triggered = true;
    m_animal = animal;
    m_animal_velocity = velocity;
  }

  public void AnimalTriggerExited() {
    m_animal_triggered = false;
    m_animal = null;
  }

}
