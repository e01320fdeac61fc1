/*
 * Passes each entry and exit of a collider carrying CharacterScript through this trigger to that
 * script's ThrowLineEntered and ThrowLineExited, and logs each one.
 */
using UnityEngine;

public class KickLineScript : MonoBehaviour {

	public GameObject m_player;

	// Use this for initialization
	void Start () {
	}

	void OnTriggerEnter2D(Collider2D other) {
		CharacterScript s = other.gameObject.GetComponent<CharacterScript>();
		if (s)
		{
			Debug.Log("Throw line entered");
			s.ThrowLineEntered();
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		CharacterScript s = other.gameObject.GetComponent<CharacterScript>();
		if (s)
		{
			Debug.Log("Throw line exited");
			s.ThrowLineExited();
		}
	}
}
