/*
 * Builds an endlessly scrolling backdrop of ground pieces that alternate between two prefabs, each
 * paired with a sky tile at the same x. CreateBGs lays out three pieces one width apart and
 * enables Update. Whenever m_ai moves past the second-to-last piece, Update appends the next piece
 * and destroys the ones already passed. DeleteBGs destroys everything and stops the checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class BGGenerator : MonoBehaviour {
  public Transform m_bg_1_prefab;
  public Transform m_bg_2_prefab;
  public Transform m_sky_prefab;
  private int m_current_index;
  private float m_current_x;
  private float m_full_x;
  private bool m_last_bg_was_2;

  private float m_sky_y;
  private float m_bg_y;

  private bool m_check_for_spawns;

  public Transform m_ai;
  private List<Transform> m_spawned = new List<Transform>();
  private List<Transform> m_spawned_sky = new List<Transform>();

	void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
    if(!m_check_for_spawns) {
      return;
    }
    CheckForSpawns();
	}

  public void CreateBGs() {
    CreateInitialBGs();
    m_check_for_spawns = true;
  }

  private void CreateInitialBGs() {
    Debug.Log("CreateInitialBGs");
    m_spawned.Add(Instantiate(m_bg_1_prefab) as Transform);
    m_spawned_sky.Add(Instantiate(m_sky_prefab) as Transform);
    // Every piece is spaced by the first ground piece's rendered width, so both prefabs are laid
    // out as if they were that wide.
    m_full_x = m_spawned[0].renderer.bounds.size.x;
    m_sky_y = m_spawned_sky[0].position.y;
    m_bg_y = m_spawned[0].position.y;
    Vector2 pos = m_spawned[0].position;
    pos.x += m_full_x;
    m_spawned.Add(Instantiate(m_bg_2_prefab, pos, Quaternion.identity) as Transform);
    pos.y = m_sky_y;
    m_spawned_sky.Add(Instantiate(m_sky_prefab, pos, Quaternion.identity) as Transform);
    pos.y = m_bg_y;
    pos.x += m_full_x;
    m_spawned.Add(Instantiate(m_bg_1_prefab, pos, Quaternion.identity) as Transform);
    pos.y = m_sky_y;
    m_spawned_sky.Add(Instantiate(m_sky_prefab, pos, Quaternion.identity) as Transform);
    // The trigger point is the middle piece: with pieces at 0, w and 2w, the next spawn fires once
    // m_ai passes w.
    m_current_x = m_spawned[1].position.x;
    m_current_index = 1;
    m_last_bg_was_2 = false;
  }

  private void CheckForSpawns() {
    float ai_x = m_ai.position.x;
    if(ai_x > m_current_x) {
      if(m_current_index != 0) {
        // Removes every piece before the trigger index; the ground and sky lists are trimmed
        // together so their indices stay paired.
        for(int i = 0; i < m_current_index; ++i) {
          Destroy(m_spawned[i].gameObject);
          Destroy(m_spawned_sky[i].gameObject);
        }
        m_spawned.RemoveRange(0, m_current_index);
        m_spawned_sky.RemoveRange(0, m_current_index);
      }
      int num_spawned = m_spawned.Count;
      Vector2 new_pos = m_spawned[num_spawned - 1].position;
      new_pos.x += m_full_x;
      if(m_last_bg_was_2) {
        m_spawned.Add(Instantiate(m_bg_1_prefab, new_pos, Quaternion.identity) as Transform);
      } else {
        m_spawned.Add(Instantiate(m_bg_2_prefab, new_pos, Quaternion.identity) as Transform);
      }
      m_last_bg_was_2 = !m_last_bg_was_2;
      new_pos.y = m_sky_y;
      m_spawned_sky.Add(Instantiate(m_sky_prefab, new_pos, Quaternion.identity) as Transform);
      // Trace: [0, w, 2w] loses 0 and gains 3w, and the index becomes 1 again, so three pieces
      // remain and the trigger moves to 2w.
      m_current_index = m_spawned.Count - 2;
      m_current_x = m_spawned[m_current_index].position.x;
    }
  }

  public void DeleteBGs() {
    m_current_index = 0;
    m_check_for_spawns = false;
    for(int i = 0; i < m_spawned.Count; ++i) {
      Destroy(m_spawned[i].gameObject);
    }
    for(int i = 0; i < m_spawned_sky.Count; ++i) {
      Destroy(m_spawned_sky[i].gameObject);
    }
    m_spawned.Clear();
    m_spawned_sky.Clear();
  }
}
