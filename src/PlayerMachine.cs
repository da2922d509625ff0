using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ball machine of the challenges: fires the challenge's volleys (MachineData.Shots, balls per
/// volley) at PlayerDown from MindBeh.PoolBall slots 1 and up (slot 0 stays the rally ball). The
/// challenge is won once every ball came back.
/// </summary>
public class PlayerMachine : MonoBehaviour
{
	public Animator Anim;
	public float BallGap = 0.6f;
	public float VolleyPause = 1f;

	// the balls of a volley reach the player in the order they were fired, at least this far apart
	private const float ARRIVAL_GAP = 0.35f;

	private List<int> shots = new List<int>();
	private Vector2 rangeA;
	private Vector2 rangeB;
	private Vector2 ballSpeed;
	private float scale = 1f;
	private int shotIndex;
	private int toFire;
	private int inRow;
	private float wait;
	private bool stopped = true;
	private FourData lastData;
	private List<BallLogic> flying = new List<BallLogic>();
	private List<BallLogic> returned = new List<BallLogic>();

	void Update()
	{
		if ( stopped || toFire <= 0 || !MonoBehaviourSingleton<MindBeh>.Instance.IsPlaying() ) return;

		wait -= Time.deltaTime;
		if ( wait <= 0f )
		{
			wait = BallGap;
			fire();
		}
	}

	public void Sleep()
	{
		Clear();
		gameObject.SetActive(false);
	}

	public void PrepareToMatch(MachineData data)
	{
		gameObject.SetActive(true);
		Clear();
		data.ChangeShots();
		shots.Clear();
		string[] s = data.Shots.Split(',');
		for (int i = 0; i < s.Length; i++)
		{
			int n = int.Parse(s[i]);
			if ( n > 0 )
			{
				shots.Add(n);
			}
		}
		rangeA = data.RangeA;
		rangeB = data.RangeB;
		scale = data.Scale;
		ballSpeed = data.BallSpeed;
		shotIndex = 0;
		play("Idle");
	}

	public int GetAllBallAmount()
	{
		int cnt = 0;
		for (int i = 0; i < shots.Count; i++)
		{
			cnt += shots[i];
		}
		return cnt;
	}

	public void PrepareToStrike()
	{
		stopped = false;
		nextVolley(0f);
	}

	/// <summary>
	/// The ball PlayerDown hits back now: the oldest one handed in by AddStrikeBall.
	/// </summary>
	public BallLogic GetNextBall()
	{
		if ( returned.Count == 0 )
		{
			Debug.LogError("PlayerMachine: no ball to strike");
			return null;
		}
		BallLogic ball = returned[0];
		returned.RemoveAt(0);
		return ball;
	}

	/// <summary>
	/// PlayerDown returns this ball (its FourData is done); once the volley is back the next one
	/// comes, once every ball is back the challenge is won.
	/// </summary>
	public void AddStrikeBall(BallLogic ball)
	{
		flying.Remove(ball);
		returned.Add(ball);
		inRow--;
		if ( MonoBehaviourSingleton<MindBeh>.Instance.MachineBallCnt <= 0 )
		{
			stopped = true;
			Invoke("won", 0.6f);
		}
		else
		if ( inRow <= 0 && !stopped )
		{
			nextVolley(VolleyPause);
		}
	}

	public void Clear()
	{
		CancelInvoke();
		stopped = true;
		toFire = 0;
		inRow = 0;
		lastData = null;
		for (int i = 0; i < flying.Count; i++)
		{
			flying[i].Trash();
			flying[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < returned.Count; i++)
		{
			returned[i].Trash();
			returned[i].gameObject.SetActive(false);
		}
		flying.Clear();
		returned.Clear();
	}

	public void StopLogic()
	{
		stopped = true;
		toFire = 0;
	}

	private void nextVolley(float pause)
	{
		if ( shotIndex >= shots.Count ) return;
		toFire = shots[shotIndex];
		inRow = toFire;
		shotIndex++;
		wait = pause;
	}

	private void fire()
	{
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		BallLogic ball = null;
		for (int i = 1; i < mind.PoolBall.Pool.Count && ball == null; i++)
		{
			if ( !mind.PoolBall.Pool[i].activeSelf )
			{
				ball = mind.PoolBall.Pool[i].GetComponent<BallLogic>();
			}
		}
		if ( ball == null )
		{
			Debug.LogError("PlayerMachine: no free ball in the pool");
			return;
		}
		toFire--;

		ball.gameObject.SetActive(true);
		// the machine stands on the court; its balls leave a unit above the ground
		ball.Prepare(transform.position + new Vector3(0f, 1f, 0f), 0);
		ball.LastInRow = toFire == 0;

		Vector3 end = new Vector3(Random.Range(mind.FieldLeftDown.position.x, mind.FieldRightUp.position.x), 0f, mind.FieldLeftDown.position.z);
		Vector3 dir = (end - ball.transform.position).normalized;
		Vector3[] path = MonoBehaviourSingleton<BezierBall>.Instance.InitPathMachine(ball.transform.position, end,
			Player.STRIKE_TYPE.FLAT, Random.Range(1f, 3f),
			Random.Range(rangeA.x, rangeA.y), Random.Range(rangeB.x, rangeB.y));
		float spd = Random.Range(ballSpeed.x, ballSpeed.y);
		// struck as PlayerUp's ball: MindBeh.input takes taps only on those
		ball.Strike(dir, spd, mind.PlayerUp, path, Player.STRIKE_TYPE.FLAT);

		Player player = mind.PlayerDown;
		float len = 0f;
		player.intersectPoint = ball.GetIntersectPoint(false, Declaration.STRIKE_MACHINE_SERVE_POINT_Y, ref len);
		float t = len / spd - Player.JUMP_DELAY;
		if ( flying.Count > 0 && lastData != null && t < lastData.TTIntersect + ARRIVAL_GAP )
		{
			t = lastData.TTIntersect + ARRIVAL_GAP;
			spd = len / (t + Player.JUMP_DELAY);
			ball.Strike(dir, spd, mind.PlayerUp, path, Player.STRIKE_TYPE.FLAT);
		}

		player.intersectPoint.y = 0;
		if ( player.intersectPoint.x > player.transform.position.x )
		{
			player.strikeDir = -1;
			player.intersectPoint.x -= 1f;
		}
		else
		{
			player.strikeDir = 1;
			player.intersectPoint.x += 1f;
		}

		FourData fd = new FourData();
		fd.TTIntersect = t;
		fd.Player = player;
		fd.Ball = ball;
		fd.DelayUse = false;
		fd.Timer = mind.PoolTimer.GetObject().GetComponent<Timer>();
		fd.Timer.Init(player.intersectPoint.z, t, false, scale, true);
		mind.AddFourDataFromMachine(ref fd);

		lastData = fd;
		flying.Add(ball);
		play("Shot");
	}

	private void won()
	{
		if ( MonoBehaviourSingleton<MindBeh>.Instance.IsPlaying() )
		{
			Debug.Log("PlayerMachine: every ball came back");
			MonoBehaviourSingleton<MindBeh>.Instance.EndGameWon();
		}
	}

	private void play(string state)
	{
		if ( Anim != null )
		{
			Anim.Play(state);
		}
	}
}
