/*
 * Measures seconds since StartTimer on Unity's level-load clock, excluding paused spans; pause and
 * resume add each paused span to paused_seconds, which the getters and Toggle subtract.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	public bool isStarted;
	public bool isPaused;

	private float timeDelay;
	private double start = -1;
	private double startTime = -1;
	/// <summary>
	/// Cached elapsed value, refreshed only while started and not paused, so otherwise the getters
	/// return the last value, or -1 if it was never refreshed.
	/// </summary>
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;

	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime=0;
	}

	public void Stop(){
		reset();
		isPaused = false;
		isStarted = false;
	}

	public void StartTimer(){
		if(isStarted)
			return;

		reset ();
		isStarted = true;
		isPaused = false;
		startTime=0;
		start = Time.timeSinceLevelLoad;
	}

	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume(){
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t){
		timeDelay = t;
	}

	/// <summary>
	/// Moving start later shortens elapsed time; once start passes the current time the timer
	/// resets.
	/// </summary>
	public void Increment(float t){
		start += t;
		if(start > Time.timeSinceLevelLoad){
			reset ();
		}
	}

	public void Decrement(float t){
		start -= t;
		if(start < 0){
			reset();
		}
	}

	public int GetElapsedTime(){
		if (isPaused == false && isStarted == true)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		} else
		{
			return (int)seconds;
		}
	}
	public float GetElapsedSeconds(){
		if (isPaused == false && isStarted == true)
		{
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		} else
		{
			return (float)seconds;
		}
	}

	public bool Toggle(){
		if(isPaused){
			return false;
		}
		if(isStarted){
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// With timeDelay 2, seconds 2.5 returns true and sets startTime to 2.5, so the next
			// true comes at 4.5.
			if(seconds - startTime >= timeDelay){
				startTime = seconds;
				return true;
			}
			return false;
		}
		return false;
	}

}
