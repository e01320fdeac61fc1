/*
 * A bear that reacts when the thrown character enters its trigger zone: it starts its walk
 * animation, hands the character a rebound velocity of (9, 3), and sinks downward while the
 * character stays in the zone. BearKick plays its kick state.
 */
using UnityEngine;

public class BearScript : MonoBehaviour {
  private Vector2 m_start_position;
  private bool m_triggered;
  private GameObject m_root;
  private RootScript m_root_script;

  void Start() {
    m_root = GameObject.Find("root");
    m_start_position = transform.position;
    m_root_script = m_root.GetComponent<RootScript>();
  }

  void Update() {
    if(!m_triggered) {
      return;
    }
    if(m_root_script.IsPaused()) {
      return;
    }
    Vector2 pos = transform.position;
    pos.y -= Time.deltaTime;
    // Moves down 1 unit per second and stops once the next step would go more than 1 unit below
    // the start; leaving the zone does not move it back.
    if(pos.y < m_start_position.y - 1.0f) {
      return;
    }
    transform.position = pos;
  }

  public void BearKick() {
    Animator anim = GetComponent<Animator>();
    if(anim) {
      anim.Play(Animator.StringToHash("bear_kick"));
    }
  }

  void OnTriggerEnter2D(Collider2D other) {
    AICharScript ai = other.gameObject.GetComponent<AICharScript>();
    if(ai) {
      m_triggered = true;
      Debug.Log("Bear Zone entered");
      Vector2 velocity = new Vector2();
      velocity.x = 9.0f;
      velocity.y = 3.0f;
      ai.AnimalTriggerEntered(gameObject, velocity);
      Animator anim = GetComponent<Animator>();
      if(anim) {
        anim.SetBool("bear_walk_bool", true);
      }
    }
  }

  void OnTriggerExit2D(Collider2D other) {
    AICharScript ai = other.gameObject.GetComponent<AICharScript>();
    if(ai) {
      m_triggered = false;
      Animator anim = GetComponent<Animator>();
      if(anim) {
        anim.SetBool("bear_walk_bool", false);
      }
      Debug.Log("bear Zone exited");
      ai.AnimalTriggerExited();
    }
  }
}
