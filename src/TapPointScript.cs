using UnityEngine;

public class TapPointScript : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}

    void OnTriggerEnter2D( Collider2D other ) 
	{ 
		// Reports the colliding object's parent to CharacterScript; a collider with no parent is
		// not the runner's feet.
		if( !other.transform.parent ) { return; }

		GameObject go = other.transform.parent.gameObject;

		CharacterScript player_script = go.GetComponent<CharacterScript> ();

		if( player_script ) { player_script.TapTriggerEntered( gameObject ); }
    }

    void OnTriggerExit2D( Collider2D other ) 
	{
		if( !other || !other.transform.parent ) { return; }

		GameObject go = other.transform.parent.gameObject;

		CharacterScript player_script = go.GetComponent<CharacterScript> ();

		if( player_script ) { player_script.TapTriggerExited ( ); }
    }
}
