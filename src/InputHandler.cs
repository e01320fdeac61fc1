using UnityEngine;

public class InputHandler : MonoBehaviour {

	public GameObject m_player;

	private RootScript m_root;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Looked up in OnEnable so the root reference is in place before the first Update.
	/// </summary>
	void OnEnable()
	{
		m_root = GameObject.Find("root").GetComponent<RootScript>();
	}

	// Update is called once per frame
	void Update()
	{
		// Keyboard hackery
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			m_root.MoveButtonPressed();
		}
		else if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			m_root.KickButtonPressed();
		}
		else if (Input.GetKeyDown(KeyCode.W))
		{
			m_root.PlayerTapped();
		}
		else if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			// Only the start of a touch counts as a tap, so holding a finger down doesn't tap
			// again.
			if (touch.phase == TouchPhase.Began)
			{
				// Let the root know that screen was tapped
				m_root.PlayerTapped();
			}			
			else
			{
				return;
			}
		}
	}
}
