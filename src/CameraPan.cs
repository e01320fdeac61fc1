/*
 * Tracks a followed object horizontally, only ever moving right, and rises when the object climbs
 * high. Reset stops tracking and returns the camera to its start position.
 */
using UnityEngine;

public class CameraPan : MonoBehaviour {
  private GameObject m_follow_object;
  private bool m_panning;

  private Vector3 m_start;

  private AudioSource m_success_source;
  public AudioClip m_success_sound;

  // Use this for initialization
  void Start () {
    m_start = transform.position;
    m_success_source = gameObject.AddComponent<AudioSource>();
    m_success_source.clip = m_success_sound;
    m_success_source.loop = false;
  }

  public void FollowObject(GameObject follow) {
    m_follow_object = follow;
    m_panning = true;
  }

  public void StopPan() {
    m_panning = false;
  }

  public void Reset() {
    StopPan();
    this.transform.position = m_start;
  }

  // Update is called once per frame
  void Update () {
    if(!m_panning) {
      return;
    }
    if(m_follow_object == null) {
      return;
    }
    float follow_x = m_follow_object.transform.position.x;
    float follow_y = m_follow_object.transform.position.y;
    Vector3 pos = transform.position;
    if(follow_x < pos.x) {
      return;
    }
    pos.x = follow_x;
    pos.y = m_start.y;
    // Camera y leaves its start only when the object's y minus 3.8 exceeds the start y; for
    // example, start y 0 and object y 5 give camera y 1.2.
    if(follow_y > 3.8f) {
      if((follow_y - 3.8f) > m_start.y) {
        pos.y = follow_y - 3.8f;
      }
    }
    transform.position = pos;
  }

  public void PlayAudio() {
    m_success_source.Play();
  }
}
