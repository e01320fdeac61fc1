/*
 * Places tap zones and animal helpers along the track. Awake counts how many 2.5-wide slots fit
 * between the start and end markers. CreatePoints destroys earlier spawns, shuffles the slot
 * indices and puts m_total zones at distinct slots. It then spawns a dog, bear or rabbit near each
 * tagged spawn point.
 */
using UnityEngine;
using System.Collections.Generic;

public class TapPointGenerator : MonoBehaviour 
{
	int m_num;
	float m_tap_size;

    List<Transform> m_spawned = new List<Transform>();
    uint m_total = 4;
    public Transform m_tap_prefab;
    public Transform m_tap_start;
    public Transform m_tap_end;

    public Transform m_dog;
    public Transform m_bear;
    public Transform m_rabbit;

	void Awake ()
	{
	    float dist = m_tap_end.position.x - m_tap_start.position.x;
	    m_tap_size = m_tap_prefab.collider2D.bounds.size.x;
	    m_tap_size = 2.5f;
	    // Slots are counted by floor; for example, a distance of 21 gives 21 / 2.5 = 8.4, so 8
	    // slots.
	    m_num = Mathf.FloorToInt( dist / m_tap_size );

	    Debug.Log("Tap size: "+m_tap_size);
	    Debug.Log("Distance: "+dist+" "+m_num);
	}

    public void CreatePoints()
    {
        Debug.Log("create points");
        DestroyPoints();

        List<float> m_map = new List<float>();

        for( int j = 0; j < m_num; ++j )
        {
            m_map.Add(j);
        }

        //createmap
        Debug.Log("NUM: "+m_num);
        // Fisher–Yates shuffle: the integer Random.Range excludes m_num, so each i swaps with a j
        // from i up to m_num - 1, giving a random order of distinct slots.
        for( int i = 0; i < m_num; ++i )
        {
            int j = Random.Range( i, m_num );
            float t = m_map[i];
            m_map[i] = m_map[j];
            m_map[j] = t;
        }

        Vector2 new_pos = m_tap_prefab.position;
        // Taking the first m_total shuffled slots keeps the four zones from overlapping; this
        // needs m_num to be at least m_total, or m_map is indexed out of range.
        for( int i = 0; i < m_total; ++i )
        {
            Debug.Log("second loop");
            new_pos.x = m_tap_start.position.x;
            new_pos.x += m_map[i] * m_tap_size;
            m_spawned.Add( Instantiate( m_tap_prefab, new_pos, Quaternion.identity ) as Transform );
        }

        GameObject[] dog_spawns = GameObject.FindGameObjectsWithTag("dog_spawn");
        foreach( GameObject dog_spawn in dog_spawns )
        {
            new_pos = dog_spawn.transform.position;
            // The float Random.Range includes both ends, so the offset falls between -4.5 and 5.5.
            new_pos.x += Random.Range(-4.5f,5.5f);
            m_spawned.Add(Instantiate(m_dog, new_pos, Quaternion.identity) as Transform);
        }
        GameObject[] bear_spawns = GameObject.FindGameObjectsWithTag("bear_spawn");
        foreach( GameObject bear_spawn in bear_spawns )
        {
            new_pos = bear_spawn.transform.position;
            new_pos.x += Random.Range(-4.5f,5.5f);
            m_spawned.Add(Instantiate(m_bear, new_pos, Quaternion.identity) as Transform);
        }
        GameObject[] rabbit_spawns = GameObject.FindGameObjectsWithTag("rabbit_spawn");
        foreach (GameObject rabbit_spawn in rabbit_spawns)
        {
            new_pos = rabbit_spawn.transform.position;
            new_pos.x += Random.Range(-4.5f, 5.5f);
            m_spawned.Add(Instantiate(m_rabbit, new_pos, Quaternion.identity) as Transform);
        }
    }

    public void DestroyPoints()
    {
        for( int i = 0; i < m_spawned.Count; ++i )
        {
            Destroy(m_spawned[i].gameObject);
        }
        m_spawned.Clear();
    }
}
