/*
 * Moves a ball along a polyline at constant speed and carries any overshoot past a point into the
 * next segments. At the first point reached at ground height it places a pooled mark and effect
 * and plays a sound. At the path's end the ball is either removed or, in multiplayer, blinks and
 * reports a strike. Each frame its sprite, shadow and trail grow with its height, and its camera's
 * depth follows its z position. GetIntersectPoint and GetFuturePosition query the same path
 * without changing the motion state.
 */
using UnityEngine;

public class BallLogic : MonoBehaviour
{
	public Camera CamBall;
	public Pool MarkPool;
	public Pool FxPool;
	bool addMark;

	[HideInInspector]
	public Player BallFromPlayer;
	[HideInInspector]
	public Player.STRIKE_TYPE StrikeType;
	public GameObject BallFire;
	public Transform BallChild;

	public TrailRenderer BallTrail;
	Transform shadowTrans;
	public Animator AnimBlink;

	[HideInInspector]
	public bool IsNormal = true;

	Vector3[] path;
	float distanceToGo;
	float fakeDistanceToGo;
	int pathIndex;
	int fakePathIndex;
	float speed;
	bool move;
	TrailRenderer trail;
	int trailCnt;
	[HideInInspector]
	public bool LastInRow;

	Vector3 fakePosition = Vector3.zero;
	Vector3 dir = Vector3.zero;
	Vector3 fakeDir = Vector3.zero;

	/// <summary>
	/// Must run before Prepare or Update, since it looks up the Shadow and BallChild transforms
	/// that they use.
	/// </summary>
	public void Init()
	{
		LastInRow = false;
		shadowTrans = this.transform.Find("Shadow");
		trail = this.transform.Find("BallChild").GetComponent<TrailRenderer>();
		BallTrail.sortingLayerName = "SL_Player";
		BallTrail.sortingOrder = 9;

		AnimBlink.enabled = false;
	}
	
	/// <summary>
	/// tabPoints must hold at least one point. The direction d is replaced below by the direction
	/// toward path[0], and addMark is cleared so this strike can leave one mark.
	/// </summary>
	public void Strike(Vector3 d, float s, Player player, Vector3[] tabPoints, Player.STRIKE_TYPE type)
	{
		path = tabPoints;
		addMark = false;
		move = true;
		dir = d;
		speed = s;
		BallFromPlayer = player;
		StrikeType = type;

		pathIndex = 0;
		distanceToGo = (this.transform.position - path[pathIndex]).magnitude;
		dir = (path[pathIndex] - this.transform.position).normalized;
		AnimBlink.enabled = false;
		BallChild.GetComponent<SpriteRenderer>().color = Color.white;
	}

	public void UpdatePath(Vector3[] tabPoints)
	{
		path = tabPoints;
	}

	public void ChangePos(Vector3 pos)
	{
		this.transform.position = pos;
	}

	void Update()
	{
		if(!move)
			return;

		if(pathIndex < path.Length)
		{
			Vector3 pos = this.transform.position;
			// speed is in units per second: speed 10 at a deltaTime of 0.02 moves 0.2 units this
			// frame.
			float speedTime = speed * Time.deltaTime;
			pos += dir * speedTime;

			distanceToGo -= speedTime;

			if(distanceToGo > 0f)
			{
				this.transform.position = pos;
			}
			else
			{				
				// Up to three points can be passed in one frame, which covers overshoot across
				// short segments. changeDir sets move to false when the path runs out.
				changeDir();

				if(distanceToGo < 0f)
					changeDir();

				if(distanceToGo < 0f)
					changeDir();

				// move turns false only at the path's end inside changeDir. These branches then
				// run once, because later Updates return early.
				if (!move && MonoBehaviourSingleton<MindBeh>.Instance.IsMachineMode())
				{
					Trash();
					this.gameObject.SetActive(false);
				}
				else if(!move && MonoBehaviourSingleton<MindBeh>.Instance.gameLogic.Type == GameLogic.GAME_TYPE.G_MULTI)
				{
					AnimBlink.Play(0, 0);
					AnimBlink.enabled = false;
					AnimBlink.enabled = true;

					BallFire.SetActive(false);
					MonoBehaviourSingleton<ServerMultiLogic>.Instance.GhostStrike();
				}
			}
		} 

		// Height maps to 0..1 over y 0..4, and Lerp clamps. For example, y 2 gives 0.5: the scale
		// becomes (1.8, 1.8, 0.3) because the target's z is 0, the trail width 0.65 and the trail
		// time 0.275.
		float BallPosYNormValue = BallChild.position.y / 4f;
		Vector3 s = BallChild.localScale;
		s = Vector3.Lerp(new Vector3(0.6f, 0.6f, 0.6f), new Vector3(3f, 3f), BallPosYNormValue);
		BallChild.localScale = s;

		BallTrail.startWidth = Mathf.Lerp(0.05f, 1.25f, BallPosYNormValue);
		BallTrail.time = Mathf.Lerp(0.1f, 0.45f, BallPosYNormValue);


		shadowTrans.localScale = s;

		Vector3 shadowPos = shadowTrans.position;
		// The shadow takes the ball's scale but stays on the ground plane.
		shadowPos.y = 0f;
		shadowTrans.position = shadowPos;

		// Counts moving frames only, since Update returns early while move is false. With trailC 2
		// from Prepare, the trail turns on during the third moving frame.
		trailCnt--;

		if(trailCnt < 0 && !trail.enabled)
			trail.enabled = true;
	}

	void LateUpdate()
	{
		// In fog the ball camera always gets depth -1. Otherwise z below 0 gives -1 and any other
		// z gives 2; a camera with a higher depth renders after lower ones.
		if(MonoBehaviourSingleton<WeatherManager>.Instance.Type == WeatherManager.TYPE.FOG)
		{
			CamBall.depth = -1f;
			return;
		}

		if(this.transform.position.z < 0f)
			CamBall.depth = -1f;
		else
			CamBall.depth = 2f;
	}

	/// <summary>
	/// Snaps to the point just reached, carries the overshoot along the next segment and adds that
	/// segment's length. For example, an overshoot of -0.3 with a next segment of 2 puts the ball
	/// 0.3 along it with distanceToGo 1.7.
	/// </summary>
	void changeDir()
	{
		pathIndex++;
		if(pathIndex >= path.Length)
		{
			move = false;
			return;
		}

		this.transform.position = path[pathIndex - 1];
		if(!addMark)
		{
			// Ground contact means y within ±0.01 of 0. addMark limits this to the first such
			// point per strike.
			if(-0.01f <= this.transform.position.y && this.transform.position.y <= 0.01f)
			{
				addMark = true;
				GameObject go = MarkPool.GetItem();
				if(go != null)
				{
					go.transform.position = this.transform.position;
				}

				go = FxPool.GetItem();
				if(go != null)
				{
					Item fxItem = go.transform.GetComponent<Item>();
					fxItem.transform.position = this.transform.position;
					fxItem.LunchAnim();
				}

				MonoBehaviourSingleton<SndManager>.Instance.PlayBallShootCourt();
			}
		}

		float dist = (path[pathIndex - 1] - path[pathIndex]).magnitude;
		dir = (path[pathIndex] - this.transform.position).normalized;
		this.transform.position = this.transform.position + dir * Mathf.Abs(distanceToGo);
		distanceToGo = dist + distanceToGo;
	}

	/// <summary>
	/// Parks the ball at pos, idle and in normal mode, with the trail hidden until trailC moving
	/// frames have passed after a Strike.
	/// </summary>
	public void Prepare(Vector3 pos, int trailC = 0)
	{
		ChangePos(pos);

		LastInRow = false;
		move = false;
		trail.enabled = false;
		BallFromPlayer = null;
		trailCnt = trailC;
		SwitchMode(true);
	}

	public void Trash()
	{
		move = false;
		trail.enabled = false;
		this.transform.position = new Vector3 (10000, 0, 0);
	}

	public void SwitchMode(bool normal)
	{
		IsNormal = normal;
		BallFire.SetActive(!IsNormal);
	}

	/// <summary>
	/// Finds where the path reaches the height strikePointY. When back is true it checks segments
	/// starting at indices 7 to 14, so the path needs at least 16 points; otherwise it checks from
	/// 14 to the second-to-last point. The first segment that brackets the height is sampled at 20
	/// even steps ending at p2, and the first sample within 0.025 of the height is returned.
	/// </summary>
	public Vector3 GetIntersectPoint(bool back, float strikePointY, ref float len)
	{
		float epsilon = 0.025f;
		float distToPathStart = (this.transform.position - path[0]).magnitude;

		int start = 7;
		int end = 15;
	
		if(!back)
		{
			start = 14;
			end = path.Length - 1;
		}

		len = 0f;
		for(; start < end; start++)
		{
			Vector3 p1 = path[start];
			Vector3 p2 = path[start + 1];

			Vector3 segmentDir = (p2 - p1).normalized;

			if((p1.y <= strikePointY && strikePointY <= p2.y) || (p2.y <= strikePointY && strikePointY <= p1.y))
			{	
				float segmentLength = (p2  - p1).magnitude;

				float cnt = 20f;
				float stepLength = segmentLength / cnt;

				for(int i = 0; i < cnt; i++)
				{
					Vector3 testpoint = p1 + segmentDir * (i + 1) * stepLength;
					if(strikePointY - epsilon <= testpoint.y && testpoint.y <= strikePointY + epsilon)
					{
						// len adds the sampled distance along the segment, the path length up to
						// p1 and the distance from the ball to path[0]. A segment of length 1 is
						// sampled in steps of 0.05.
						len = (p1 - testpoint).magnitude + getLength(start) + distToPathStart;
						return testpoint;
					}
				}
			}
		}

		// When no sample matches, the method logs and returns Vector3.zero with len 0.
		Debug.LogError("Error GetIntersectPoint: " + strikePointY + "      back: " + back);
		len = 0f;
		return Vector3.zero;
	}

	/// <summary>
	/// Returns the path length from path[0] to path[count]; a count of 0 gives 0.
	/// </summary>
	float getLength(int count)
	{
		float len = 0f;
		for(int i = 0; i < count; i++)
		{
			Vector3 p1 = path[i];
			Vector3 p2 = path[i + 1];
			len += (p1 - p2).magnitude;
		}
		return len;
	}

	void OnDrawGizmos()
	{
		if(path != null)
		{
			Gizmos.color = Color.yellow;
			for(int i = 0; i < path.Length; i++)
				Gizmos.DrawSphere(path[i], 0.05f);
		}

		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(this.transform.position, 0.075f);
	}

	/// <summary>
	/// step is a distance, not a time: the prediction moves step units along the path from the
	/// current state, using only the fake fields.
	/// </summary>
	public Vector3 GetFuturePosition(float step)
	{
		fakeUpdate(step);
		return fakePosition;
	}

	void fakeUpdate (float step)
	{
		fakeDistanceToGo = distanceToGo;
		fakeDir = dir;
		fakePosition = this.transform.position;

		fakePosition += fakeDir * step;
		fakeDistanceToGo -= step;

		if(fakeDistanceToGo > 0f)
			return;
		else
		{		
			fakePathIndex = pathIndex;
			fakeChangeDir();

			if(fakeDistanceToGo < 0f)
				fakeChangeDir();

			if(fakeDistanceToGo < 0f)
				fakeChangeDir();
		}
	}

	/// <summary>
	/// Uses the same carry-over as changeDir on the fake fields. At the path's end it leaves
	/// fakePosition where fakeUpdate put it.
	/// </summary>
	void fakeChangeDir()
	{
		fakePathIndex++;
		if(fakePathIndex >= path.Length)
		{
			return;
		}

		fakePosition = path[fakePathIndex - 1];

		float dist = (path[fakePathIndex - 1] - path[fakePathIndex]).magnitude;
		fakeDir = (path[fakePathIndex] - fakePosition).normalized;
		fakePosition = fakePosition + fakeDir * Mathf.Abs(fakeDistanceToGo);
		fakeDistanceToGo = dist + fakeDistanceToGo;
	}
}
