using UnityEngine;

public class TapPointScript : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	}

    void OnTriggerEnter2D( Collider2D other ) 
	{ 
		// Reports the colliding object's parent to CharacterScript. The collider must have a
		// parent transform, or reading .parent throws.
		GameObject go = other.transform.parent.gameObject;

		if( !go ) { return; }

		CharacterScript player_script = go.GetComponent<CharacterScript> ();

		if( player_script ) { player_script.TapTriggerEntered( gameObject ); }
    }

    void OnTriggerExit2D( Collider2D other ) 
	{
		if( !other ) { return; }

		GameObject go = other.transform.parent.gameObject;

		if( !go ) { return; }

		CharacterScript player_script = go.GetComponent<CharacterScript> ();

		if( player_script ) { player_script.TapTriggerExited ( ); }
    }
}
