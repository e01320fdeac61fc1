/*
 * When enabled, swaps the animator controllers of the character and the AI to match the indices
 * saved in SaveData. Player 1 and 2 select the second and third character controllers; AI 1 to 3
 * select the second to fourth AI controllers. Index 0 or any other value keeps the current
 * controller.
 */
using UnityEngine;

public class SetCustomScript : MonoBehaviour 
{
    public RuntimeAnimatorController m_char_animator_2;
    public RuntimeAnimatorController m_char_animator_3;
    public RuntimeAnimatorController m_ai_animator_2;
    public RuntimeAnimatorController m_ai_animator_3;
    public RuntimeAnimatorController m_ai_animator_4;

    public GameObject m_char;
    public GameObject m_ai;

    void OnEnable()
    {
        // Does nothing if either object is unassigned.
        if( !m_char || !m_ai ) return;

        Debug.Log("custom save data: " + SaveData.m_current_player+" "+SaveData.m_current_ai);


        Animator anim = m_char.GetComponent<Animator>();
        if (anim)
        {
            if( SaveData.m_current_player == 1 )
            {
                anim.runtimeAnimatorController = m_char_animator_2;
            }
            else if( SaveData.m_current_player == 2 )
            {
                anim.runtimeAnimatorController = m_char_animator_3;
            }
        }
        Animator aianim = m_ai.GetComponent<Animator>();
        if (aianim)
        {
            if (SaveData.m_current_ai == 1)
            {
                aianim.runtimeAnimatorController = m_ai_animator_2;
            }
            else if (SaveData.m_current_ai == 2)
            {
                aianim.runtimeAnimatorController = m_ai_animator_3;
            }
            else if (SaveData.m_current_ai == 3)
            {
                aianim.runtimeAnimatorController = m_ai_animator_4;
            }
        }
    }
}
