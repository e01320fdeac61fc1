using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button that picks a character or opponent look, available once the best score reaches m_score.
/// </summary>
public class CustomizeButton : MonoBehaviour {

	public double m_score;
	public RuntimeAnimatorController m_char_animator;
	public RuntimeAnimatorController m_ai_animator;
	public string m_save_key;
	public Text m_score_text;
	public GameObject m_char;
	public GameObject m_ai;

	// Use this for initialization
	void Start () {
	}

	void OnEnable()
	{
		RootScript rs = GameObject.Find("root").gameObject.GetComponent<RootScript>();
		if (!rs)
			return;

		// See if the score is below the needed character score
		if (m_score < 0)
		{
			if (SaveData.m_hipster_unlocked == 1)
				gameObject.GetComponent<Button>().interactable = true;
			else
				gameObject.GetComponent<Button>().interactable = false;
		}
		else if (rs.m_high_score < m_score)
		{
			// Disable this button
			gameObject.GetComponent<Button>().interactable = false;
		}
		else
		{
			// Enable this button
			gameObject.GetComponent<Button>().interactable = true;

			// Update text
			if (m_score_text)
				m_score_text.text = "Unlocked";
		}
	}

	public void CustomButtonPressed()
	{
		// Always update the character make up
		if (m_char_animator)
		{
			Animator anim = m_char.GetComponent<Animator>();
			if (anim)
			{
				anim.runtimeAnimatorController = m_char_animator;

				// Set the correct save data
				if (m_save_key == "default_player")
					SaveData.m_current_player = 0;
				else if (m_save_key == "bruce_knee")
					SaveData.m_current_player = 1;
				else if (m_save_key == "shaolin")
					SaveData.m_current_player = 2;
				else
				{
					Debug.Log("INVALID SAVE KEY: " + m_save_key);
					SaveData.m_current_player = 0;
				}
			}
		}

		if (m_ai_animator)
		{
			Animator anim = m_ai.GetComponent<Animator>();
			if (anim)
			{
				anim.runtimeAnimatorController = m_ai_animator;

				// Set the correct save data
				if (m_save_key == "red_ninja")
					SaveData.m_current_ai = 0;
				else if (m_save_key == "blue_ninja")
					SaveData.m_current_ai = 1;
				else if (m_save_key == "hipster")
					SaveData.m_current_ai = 2;
				else if (m_save_key == "boss")
					SaveData.m_current_ai = 3;
				else
				{
					Debug.Log("INVALID SAVE KEY: " + m_save_key);
					SaveData.m_current_ai = 0;
				}
			}
		}

		// Update save data
		SaveData.Save();

		// Find the root and play!
		RootScript rs = GameObject.Find("root").gameObject.GetComponent<RootScript>();
		rs.CustomPlayButtonClicked();
	}
}
