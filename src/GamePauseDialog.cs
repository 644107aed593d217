/*
 * Pause dialog that finds its three buttons and objective text by child name in Start, and shows
 * or hides itself by switching its GameObject on or off.
 */
using UnityEngine;

public class GamePauseDialog : MonoBehaviour
{

    public DialogButton pause_resume_button;
    public DialogButton pause_quit_button;
    public DialogButton pause_restart_button;
    TextMesh text_target_objective;

    void Start()
    {
		
		pause_resume_button = (DialogButton)transform.Find("pause_resume_button").GetComponent(typeof(DialogButton)); 
		pause_quit_button = (DialogButton)transform.Find("pause_quit_button").GetComponent(typeof(DialogButton));
		pause_restart_button = (DialogButton)transform.Find("pause_restart_button").GetComponent(typeof(DialogButton));  
		
		text_target_objective = transform.Find("pause_objective_text").GetComponent(typeof(TextMesh)) as TextMesh;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes to the TextMesh found in Start, so it needs Start to have run first.
    /// </summary>
    public void SetTargetObjectiveText(string value)
    {
		text_target_objective.text = value;
    }
	
}
