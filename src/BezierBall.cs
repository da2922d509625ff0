/*
 * Builds a 30-point ball flight path from two cubic Bézier curves. CurneIn runs from the ball to a
 * ground landing point short of the target and is shaped by strike type. CurneOut is the bounce.
 * InitPathBasic randomises the flat-shot shape, while InitPathMachine takes that shape from the
 * caller.
 */
using UnityEngine;

public class BezierBall : MonoBehaviourSingleton<BezierBall>
{
	public BezierCurve CurneIn;
	public BezierCurve CurneOut;

	public Vector3[] InitPathBasic(Vector3 ballPos, Vector3 ballEndCourt, Player.STRIKE_TYPE type)
	{
		return initPath(ballPos, ballEndCourt, type, true, 0.0f, 0.0f, 0.0f);
	}

	public Vector3[] InitPathMachine(Vector3 ballPos, Vector3 ballEndCourt, Player.STRIKE_TYPE type, float randomEndDist, float randA, float randB)
	{
		return initPath(ballPos, ballEndCourt, type, false, randomEndDist, randA, randB);
	}

	private Vector3[] initPath(Vector3 ballPos, Vector3 ballEndCourt, Player.STRIKE_TYPE type, bool randomEnd, float randomEndDist, float randA, float randB)
	{
		//. INIT Increment GO
		float len = (ballPos - ballEndCourt).magnitude;
		Vector3 dir = (ballEndCourt - ballPos).normalized;

		CurneIn.points[0] = ballPos;

		CurneIn.points[1] = ballPos + dir * len * 0.33f;
		CurneIn.points[2] = ballPos + dir * len * 0.66f;

		if (type == Player.STRIKE_TYPE.FLAT)
		{
			if (randomEnd)
			{
				// Heights here are absolute y values, not offsets from the ball's height.
				CurneIn.points[1].y = Random.Range(1.6f, 1.8f);
			}
			else
			{
				CurneIn.points[1].y = randA;
			}

			if (randomEnd)
			{
				CurneIn.points[2].y = Random.Range(1.55f, 1.75f);
			}
			else
			{
				CurneIn.points[2].y = randB;
			}

			if (randomEnd)
			{
				// The landing point is pulled back toward the ball along dir, so the bounce curve
				// carries the ball on past it.
				CurneIn.points[3] = ballEndCourt - dir * Random.Range(1f, 3f);
			}
			else
			{
				CurneIn.points[3] = ballEndCourt - dir * randomEndDist;
			}
		}
		else if (type == Player.STRIKE_TYPE.LOB)
		{
			CurneIn.points[1].y = Random.Range(2.5f, 3.8f);
			CurneIn.points[2].y = Random.Range(2.85f, 3.65f);

			CurneIn.points[3] = ballEndCourt - dir * Random.Range(0.5f, 3f);
		}
		else if (type == Player.STRIKE_TYPE.SERVE)
		{
			CurneIn.points[1].y = 0.88f;
			CurneIn.points[2].y = 0.28f;

			CurneIn.points[3] = ballEndCourt - dir * Random.Range(3.625f, 4.2f);
		}
		else if (type == Player.STRIKE_TYPE.SERVE_DOWN)
		{
			CurneIn.points[1].y = 0.88f;
			CurneIn.points[2].y = 0.28f;

			CurneIn.points[3] = ballEndCourt - dir * Random.Range(3.625f, 4.2f);
		}
		else if (type == Player.STRIKE_TYPE.LOB_SMASH)
		{
			CurneIn.points[1] = ballPos + dir * len * 0.2f;
			CurneIn.points[2] = ballPos + dir * len * 0.5f;

			CurneIn.points[3] = ballEndCourt - dir * Random.Range(3.8f, 4.4f);

			CurneIn.points[1].y = 5.88f;
			CurneIn.points[2].y = 6.28f;
		}
		else if (type == Player.STRIKE_TYPE.SMASH)
		{
			CurneIn.points[1].y = 0.88f;
			CurneIn.points[2].y = 0.28f;

			CurneIn.points[3] = ballEndCourt - dir * Random.Range(0.4f, 1.8f);
		}

		// Every strike type lands at ground height. For a type not handled above, points[3] keeps
		// its horizontal position from the previous call.
		CurneIn.points[3].y = 0f;

		//INIT_OUT
		float groundOffset = -0f;

		CurneOut.points[0] = CurneIn.points[3];
		// Each out point is the landing point plus (landing point minus an in point), which
		// reflects CurneIn through the landing point. Example: ball (0,0,0), target (0,0,10),
		// machine FLAT with 1.7, 1.6, 2 gives P1 (0,1.7,3.3), P2 (0,1.6,6.6) and P3 (0,0,8). The
		// bounce points are then Q1 (0,1.6,9.4) after Abs, Q2 (0,1.7,12.7) and Q3 (0,0,16).
		CurneOut.points[1] = CurneOut.points[0] + (CurneIn.points[3] - CurneIn.points[2]);
		// Abs keeps mirrored heights non-negative; with groundOffset at zero this just flips any point
		// below ground.
		CurneOut.points[1].y = Mathf.Abs(CurneOut.points[1].y - groundOffset);
		CurneOut.points[2] = CurneOut.points[0] + (CurneIn.points[3] - CurneIn.points[1]);
		CurneOut.points[2].y = Mathf.Abs(CurneOut.points[2].y - groundOffset);
		CurneOut.points[3] = CurneOut.points[0] + (CurneIn.points[3] - CurneIn.points[0]);
		CurneOut.points[3].y = Mathf.Abs(CurneOut.points[3].y - groundOffset);

		//. CALC PATH
		Vector3[] path = new Vector3[30];
		// u is advanced before each sample, so each curve is read at 1/15 through 1 and neither
		// half includes its own start point.
		int samplesPerCurve = 15;

		float u = 0;
		float incr = 1f / samplesPerCurve;
		for (int i = 0; i < samplesPerCurve; i++)
		{
			u += incr;
			path[i] = CurneIn.GetPoint(u);
		}
		u = 0;
		for (int i = samplesPerCurve; i < path.Length; i++)
		{
			u += incr;
			path[i] = CurneOut.GetPoint(u);
		}

		return path;
	}
}
