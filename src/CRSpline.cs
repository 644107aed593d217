/*
 * Evaluates a Catmull-Rom spline through an array of control points. The first and last points
 * only shape the tangents, so at least four points are needed. Interp and Velocity split t evenly
 * across the sections, while InterpConstantSpeed weights the sections by chord length. GizmoDraw
 * samples Interp to draw the curve and draws Velocity as a tangent line.
 */
using UnityEngine;

public static class CRSpline
{
    public static Vector3 Interp(Vector3[] pts, float t)
    {
        // n points give n-3 sections; for example, 6 points give 3.
        int numSections = pts.Length - 3;
        // The Min keeps t = 1 in the last section with u = 1 instead of indexing past the end;
        // with 3 sections, t = 0.5 gives 1.5, so currPt is 1 and u is 0.5.
        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;

        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];

        // The cubic yields b at u = 0 and c at u = 1, so the curve passes through the inner
        // points.
        return .5f * (
            (-a + 3f * b - 3f * c + d) * (u * u * u)
            + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u
            + 2f * b
        );
    }
	
	/// <summary>
	/// Picks the section by straight-line distances between points, not by curve arc length. Only
	/// the sections from point 1 to point n-2 count, so t = 1 ends on point n-2.
	/// </summary>
	public static Vector3 InterpConstantSpeed(Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		
		var totalLength = 0f;
		var lengths = new float[pts.Length - 1];
		for(var i = 0; i < pts.Length-1; ++i)
		{
			var l = (pts[i+1] - pts[i]).magnitude;
			lengths[i] = l;
			// Only the chords that begin at points 1 through numSections are summed, matching the
			// sections the loop walks.
			if (i >= 1 && i <= numSections) totalLength += l;
		}
		

		var currPt = 1;
		var accDist = 0f;

		double tt;
	
		
		do{
			var thisT0 = accDist / totalLength;
			var thisT1 = (accDist + lengths[currPt]) / totalLength;
			
			// This maps t into the current section; with chords of 3 and 1 (total 4), t = 0.5
			// gives a first-section span of 0 to 0.75 and tt = 0.667.
			tt = (t - thisT0)/(thisT1-thisT0);
			if (tt >= 0 && tt <= 1) { break; }
			
			accDist += lengths[currPt];
			++currPt;
			
		}while(currPt < numSections + 1);

        tt = Mathf.Clamp01((float)tt);
		
        // Here currPt is the section's start point b, so the window starts one point earlier than
        // in Interp.
        var a = pts[currPt - 1];
        var b = pts[currPt];
        var c = pts[currPt + 1];
        var d = pts[currPt + 2];
		
        return .5f * (
            (-a + 3f * b - 3f * c + d) * (float)(tt * tt * tt)
            + (2f * a - 5f * b + 4f * c - d) * (float)(tt * tt)
            + (-a + c) * (float)tt
            + 2f * b
        );
	}
      

    public static Vector3 Velocity(Vector3[] pts, float t)
    {
        int numSections = pts.Length - 3;

        int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
        float u = t * numSections - currPt;

        Vector3 a = pts[currPt];
        Vector3 b = pts[currPt + 1];
        Vector3 c = pts[currPt + 2];
        Vector3 d = pts[currPt + 3];

        // This is the derivative with respect to the local u, not with respect to t.
        return (1.5f * (-a + 3f * b - 3f * c + d) * (u * u)
            + (2f * a - 5f * b + 4f * c - d) * u
            + .5f * c - .5f * a);
    }

    public static void GizmoDraw(Vector3[] pts, float t)
    {
        // Twenty line pieces are sampled evenly in t; the blue line is drawn from the point at t
        // along the velocity.
        const int DIVISIONS = 20;

        Gizmos.color = Color.white;

        var old = Interp(pts, 0);
        for (int i = 1; i <= DIVISIONS; ++i)
        {
            float newt = (float)i / DIVISIONS;
            var newp = Interp(pts, newt);
            Gizmos.DrawLine(newp, old);
            old = newp;
        }

        Gizmos.color = Color.blue;
        var here = Interp(pts, t);
        Gizmos.DrawLine(here, here + Velocity(pts, t));
    }
}
