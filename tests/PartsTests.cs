/*
 * Exercises the building blocks on their own: the touch Button through raw pointer events, Timer
 * against simulated time, the CRSpline maths on a fixed set of points, and GameConstants' gun
 * index and Reset. Host advances frames and time, so every result here is deterministic.
 */
using UnityEngine;
using Xunit;

// The parts that the jobs rest on, each with its own rules.
public class PartsTests
{
	/// <summary>
	/// The main camera turns the component's world position into screen pixels, so the pointer
	/// lands on it.
	/// </summary>
	static Vector3 ScreenPoint (Component c) { return Camera.main.WorldToScreenPoint (c.transform.position); }

	static void Pointer (Vector3 p, bool down)
	{
		Host.Pointer (p.x, p.y, down);
		// A frame is run so the button sees the new pointer state before the next step.
		Host.Frame ();
	}

	[Fact]
	public void ButtonClicksWhenReleasedInsideAndGrowsWhilePressed ()
	{
		Play.Start ("GamePlay");
		Button fire = Play.Get<Button> ("Fire");
		int clicks = 0;
		fire.TouchDown_Click_Event += () => clicks++;
		float rest = fire.transform.localScale.x;

		Pointer (ScreenPoint (fire), true);
		// Holding for half a second gives the press time to scale the button up.
		Host.Run (0.5f);
		Assert.True (fire.transform.localScale.x > rest);
		Pointer (ScreenPoint (fire), false);
		Assert.Equal (1, clicks);

		// Released outside: no click.
		Pointer (ScreenPoint (fire), true);
		// Moving 200 pixels away while still held ends with a release outside, which must not
		// count as a click.
		Pointer (ScreenPoint (fire) + new Vector3 (200, 0), true);
		Pointer (ScreenPoint (fire) + new Vector3 (200, 0), false);
		Assert.Equal (1, clicks);

		// An inactive button ignores even a direct click command.
		fire.SetActive (false);
		Play.Do ("click Fire");
		Assert.Equal (1, clicks);
	}

	[Fact]
	public void TimerTogglesEachDurationAndLeavesOutPausedTime ()
	{
		Play.Start ("MainMenu");
		Timer timer = new GameObject ("Timer").AddComponent<Timer> ();
		// With a 1 second duration, Toggle is false at 0.5s and true at 1.1s, then false straight
		// after, because each period fires once. The 2 paused seconds are left out, so elapsed
		// stays 1.1, or 1 in whole seconds.
		timer.SetTimeDuration (1);
		timer.StartTimer ();
		Host.Run (0.5f);
		Assert.False (timer.Toggle ());
		Host.Run (0.6f);
		Assert.True (timer.Toggle ());
		Assert.False (timer.Toggle ());

		timer.pause ();
		Host.Run (2);
		Assert.False (timer.Toggle ());
		timer.resume ();
		Assert.Equal (1.1f, timer.GetElapsedSeconds (), 2);
		Assert.Equal (1, timer.GetElapsedTime ());

		// Increment 0.5 lowers elapsed from 1.1 to 0.6, and Decrement 0.5 brings it back to 1.1.
		timer.Increment (0.5f);
		Assert.Equal (0.6f, timer.GetElapsedSeconds (), 2);
		timer.Decrement (0.5f);
		Assert.Equal (1.1f, timer.GetElapsedSeconds (), 2);
	}

	[Fact]
	public void TimerResetsWhenMovedPastEitherEnd ()
	{
		Play.Start ("MainMenu");
		Timer timer = new GameObject ("Timer").AddComponent<Timer> ();
		timer.StartTimer ();
		Host.Run (1);
		// After 1 second, a 5 second increment moves past one end and a 5 second decrement right
		// after starting moves past the other; either way the timer stops.
		timer.Increment (5);
		Assert.False (timer.isStarted);

		timer.StartTimer ();
		timer.Decrement (5);
		Assert.False (timer.isStarted);
	}

	/// <summary>
	/// Six points: the first and last only shape the curve, so the curve runs from point 1 to point
	/// 4.
	/// </summary>
	static readonly Vector3[] points = {
		new Vector3 (0, 0, 0), new Vector3 (1, 0, 0), new Vector3 (2, 1, 0),
		new Vector3 (5, 1, 0), new Vector3 (6, 3, 0), new Vector3 (7, 3, 0)
	};

	static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void SplinePassesThroughTheInnerPoints ()
	{
		// Three sections share t, so each inner point sits at a multiple of one third.
		Near (points[1], CRSpline.Interp (points, 0));
		Near (points[2], CRSpline.Interp (points, 1f / 3));
		Near (points[3], CRSpline.Interp (points, 2f / 3));
		Near (points[4], CRSpline.Interp (points, 1));
	}

	[Fact]
	public void ConstantSpeedSplinePicksSectionsByPointDistances ()
	{
		// The sections run from point 1 to point 4, and so does t; the outer distances don't count.
		float[] lengths = new float[points.Length - 1];
		for (int i = 0; i < lengths.Length; i++) lengths[i] = (points[i + 1] - points[i]).magnitude;
		float total = lengths[1] + lengths[2] + lengths[3];
		Near (points[1], CRSpline.InterpConstantSpeed (points, 0));
		Near (points[2], CRSpline.InterpConstantSpeed (points, lengths[1] / total));
		Near (points[3], CRSpline.InterpConstantSpeed (points, (lengths[1] + lengths[2]) / total));
		Near (points[4], CRSpline.InterpConstantSpeed (points, 1));
	}

	[Fact]
	public void SplineVelocityIsTheSlopeWithinASection ()
	{
		// Three sections, so a step h in t is a step 3h in the section parameter.
		float t = 0.5f, h = 0.001f;
		// This is a central difference in t, divided by 3 so the slope is taken per unit of the
		// section parameter.
		Vector3 slope = (CRSpline.Interp (points, t + h) - CRSpline.Interp (points, t - h)) / (2 * h * 3);
		Near (slope, CRSpline.Velocity (points, t));
	}

	[Fact]
	public void GunIndexFollowsTheWeaponName ()
	{
		string[] names = { "Rifle", "Dragonov", "Hawk", "MK11", "Mini" };
		for (int i = 0; i < names.Length; i++) {
			GameConstants.SelectedWeaponName = names[i];
			// The index is 1-based and case-sensitive, so "rifle" gives -1.
			Assert.Equal (i + 1, GameConstants.GetGunIndex ());
		}
		GameConstants.SelectedWeaponName = "rifle";
		Assert.Equal (-1, GameConstants.GetGunIndex ());
	}

	[Fact]
	public void ResetClearsOnlyTheRunFlags ()
	{
		// Reset should clear the over, paused and started flags and re-enable fire, while leaving
		// kills and the weapon name as they were.
		GameConstants.isGameOver = GameConstants.isGamePaused = GameConstants.isGameStarted = true;
		GameConstants.isFireEnabled = false;
		GameConstants.totalKills = 3;
		GameConstants.SelectedWeaponName = "Hawk";
		GameConstants.Reset ();
		Assert.False (GameConstants.isGameOver || GameConstants.isGamePaused || GameConstants.isGameStarted);
		Assert.True (GameConstants.isFireEnabled);
		Assert.Equal (3, GameConstants.totalKills);
		Assert.Equal ("Hawk", GameConstants.SelectedWeaponName);
	}
}
