/*
 * End-of-level dialog. Start finds its child objects and three scene-wide sounds by name. Callers
 * pass the reward and total as numeric strings before calling Show. On success, Show plays the
 * complete sound and counts the reward up in steps with coin sounds. It then counts the total up,
 * and each count-up has its own 1.5-second window before it jumps to the exact value. On failure,
 * the total is shown at once and the reward text is left as it was.
 */
using UnityEngine;
using System.Collections;

public class GameOverDialog : MonoBehaviour
{

    public DialogButton nextButton;
    public DialogButton restartButton;
    GameObject bg_fail, bg_complete;


    public AudioSource Complete, Fail, CoinSound;

    TextMesh text_headshot_value;
    TextMesh text_reward_value;
    TextMesh text_target_objective;
    TextMesh text_total_points_value;

    int headshots = 0;
    int TotalScore = 0;
    /// <summary>
    /// counter is shared by both count-ups, and a coin sound plays on each even value, so every
    /// other step plays one.
    /// </summary>
    int GivenRewards = 0, counter = 0;
    /// <summary>
    /// While this is true, either count-up stops at its next step and shows the exact value.
    /// </summary>
    public bool TimerDelay;

    /// <summary>
    /// Show and the setters use the references found here, so they must not be called before Start
    /// has run. A missing child or scene object makes the lookup throw.
    /// </summary>
    void Start()
    {
        bg_fail = transform.Find("gameover_failed_bg").gameObject;
        bg_complete = transform.Find("gameover_complete_bg").gameObject;

        Complete = GameObject.Find("CompleteSound").GetComponent<AudioSource>();
        Fail = GameObject.Find("FailSound").GetComponent<AudioSource>();
        CoinSound = GameObject.Find("CoinSound").GetComponent<AudioSource>();

        nextButton = (DialogButton)transform.Find("gameover_button_next").GetComponent(typeof(DialogButton));
        restartButton = (DialogButton)transform.Find("gameover_button_restart").GetComponent(typeof(DialogButton));

        text_headshot_value = transform.Find("text_headshot_value").GetComponent(typeof(TextMesh)) as TextMesh;
        text_reward_value = transform.Find("text_reward_value").GetComponent(typeof(TextMesh)) as TextMesh;
        text_target_objective = transform.Find("text_target_objective").GetComponent(typeof(TextMesh)) as TextMesh;
        text_total_points_value = transform.Find("text_total_points_value").GetComponent(typeof(TextMesh)) as TextMesh;
    }

    public void Show(bool success)
    {
        CaldalinSDK.Instance.UnityAd(null);
        gameObject.SetActive(true);

        // Both backgrounds are hidden first, so only the one for this outcome is left visible.
        bg_fail.SetActive(false);
        bg_complete.SetActive(false);

        if (success)
        {
            bg_complete.SetActive(true);
            Complete.Play();

            StartCoroutine(GivenRewardsShow(GivenRewards));

            // Cleared so the reward count-up runs until TimerDelayFunction sets it again 1.5
            // seconds later.
            TimerDelay = false;
            StartCoroutine(TimerDelayFunction());
        }
        else
        {
            bg_fail.SetActive(true);
            Fail.Play();
            text_total_points_value.text = TotalScore.ToString();
        }
        // The restart button is shown for both outcomes.
        restartButton.gameObject.SetActive(true);

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetHeadshotText(int value)
    {
        text_headshot_value.text = "" + value + "";
    }

    public int GetHeadshots()
    {
        return headshots;
    }

    public void SetRewardValue(string value)
    {
        // int.Parse throws on text that is not a whole number. The value must be set before Show
        // for the count-up to end on it.
        GivenRewards = int.Parse(value);
    }

    public void SetTargetObjectiveText(string value)
    {
        text_target_objective.text = value;
    }

    public void SetTotalPoints(string value)
    {
        TotalScore = int.Parse(value);
    }

    /// <summary>
    /// _value is how far below the total the display still is. For a total of 100, the steps show
    /// 0, 30, 60 and 90, then _value is -20, so the exact 100 is shown. Each step starts a new
    /// coroutine instead of looping.
    /// </summary>
    IEnumerator TotalPointsShow(int _value)
    {
        if (TimerDelay || _value < -1)
        {
            text_total_points_value.text = TotalScore.ToString();
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            yield return new WaitForSeconds(Time.deltaTime * 0.01f);
            if (counter % 2 == 0)
                CoinSound.Play();
            counter++;

            text_total_points_value.text = (TotalScore - _value) + "";

            _value = _value - 30;
            StartCoroutine(TotalPointsShow(_value));
        }
    }

    /// <summary>
    /// Same stepping as TotalPointsShow, but 15 at a time. For a reward of 40, the steps show 0, 15
    /// and 30, then _value is -5 and 40 is shown. When the reward finishes, the total count-up
    /// begins.
    /// </summary>
    IEnumerator GivenRewardsShow(int _value)
    {

        if (TimerDelay || _value < -1)
        {
            text_reward_value.text = GivenRewards.ToString();
            yield return new WaitForSeconds(1);

            // Stops the first timer and clears the sound counter and the timer so the total gets its
            // own 1.5-second count-up window.
            StopAllCoroutines();
            counter = 0;
            TimerDelay = false;
            StartCoroutine(TotalPointsShow(TotalScore));
            StartCoroutine(TimerDelayFunction());
        }
        else
        {
            yield return new WaitForSeconds(Time.deltaTime * 0.01f);
            if (counter % 2 == 0)
                CoinSound.Play();
            counter++;
            text_reward_value.text = (GivenRewards - _value) + "";
            _value = _value - 15;
            StartCoroutine(GivenRewardsShow(_value));
        }
    
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 neither this timer nor the
    /// count-up steps advance.
    /// </summary>
    IEnumerator TimerDelayFunction()
    {
        yield return new WaitForSeconds(1.5f);
        TimerDelay = true;
    }
}
