using UnityEngine;

/// <summary>
/// A player on court: PlayerUp (IsUp, the computer or the online peer) or PlayerDown (the human).
/// It runs to the ball (FourData) and, at the contact of its swing, hits it back through MindBeh.
/// </summary>
public class Player : MonoBehaviour
{
	// INVALID stays first: the int travels in StrikeData's network message
	public enum STRIKE_TYPE { INVALID, FLAT, LOB, SERVE, SERVE_DOWN, LOB_SMASH, SMASH }

	public bool IsUp;
	public PlayerWear Wear;
	public Animator Anim;

	[HideInInspector]
	public bool InputStrike;
	[HideInInspector]
	public bool WasPerfect;
	[HideInInspector]
	public int strikeDir;
	[HideInInspector]
	public Vector3 intersectPoint;

	// the swing delays match MindBeh.confirmOpponent's JUMP_DELAY, so contact is at the intersect point
	public const float JUMP_DELAY = 0.0833f;
	private const float JUMP_DELAY_LOB_SMASH = 0.28f;
	private const float SERVE_DELAY = 0.3f;

	private enum HIT { NONE, BALL, SERVE, MULTI_ME, MULTI_SERVE, MULTI_UP, MISS }
	private HIT hit = HIT.NONE;
	private bool perfect;
	private bool serveNext;
	private bool moving;
	private Vector3 target;
	private float speed;

	void Update()
	{
		if ( !moving ) return;

		Vector3 pos = transform.position;
		float dist = (target - pos).magnitude;
		float step = speed * Time.deltaTime;
		if ( !(step < dist) )
		{
			transform.position = target;
			moving = false;
			if ( hit == HIT.NONE )
			{
				play("Idle");
			}
		}
		else
		{
			transform.position = pos + (target - pos).normalized * step;
		}
	}

	public void Sleep()
	{
		stop();
		serveNext = false;
		gameObject.SetActive(false);
	}

	public void Waiting()
	{
		gameObject.SetActive(true);
		stop();
		play("Idle");
	}

	public void SetServePosition()
	{
		transform.position = spot(IsUp ? -1f : 1f);
		serveNext = true;
	}

	public void SetTakeServePosition()
	{
		transform.position = spot(IsUp ? -1f : 1f);
		serveNext = false;
	}

	public void PrepareToMatch(PlayerData data)
	{
		dress(data.LookSkin, data.LookTShirt, data.LookShorts);
	}

	public void PrepareToMatchMulti(int skin, int tshirt, int shorts)
	{
		dress(skin, tshirt, shorts);
	}

	public void changePos(Vector3 target, float speed, bool run)
	{
		target.y = transform.position.y;
		this.target = target;
		this.speed = speed;
		moving = true;
		play(run ? "Run" : "Walk");
	}

	/// <summary>
	/// Serve in an online match: the human's strike data is already collected by MindBeh.input,
	/// the peer's arrived through the network.
	/// </summary>
	public void PrepareToServe()
	{
		serveNext = false;
		WasPerfect = false;
		if ( IsUp )
		{
			swing(HIT.MULTI_UP, "Serve", 0f);
		}
		else
		{
			swing(HIT.MULTI_SERVE, "Serve", SERVE_DELAY);
		}
	}

	/// <summary>
	/// The peer's or the ghost's strike in an online match.
	/// </summary>
	public void PrepareToStrike()
	{
		swing(HIT.MULTI_UP, swingName(), 0f);
	}

	public void PrepareToStrike(bool isNormal, Player.STRIKE_TYPE type)
	{
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		if ( mind.IsMultiplayerMode() )
		{
			if ( IsUp )
			{
				PrepareToStrike();
				return;
			}
			mind.CollectStrikeData(this);
			WasPerfect = false;
			swing(HIT.MULTI_ME, swingName(), JUMP_DELAY);
			return;
		}

		perfect = WasPerfect;
		WasPerfect = false;
		if ( serveNext )
		{
			serveNext = false;
			swing(HIT.SERVE, "Serve", SERVE_DELAY);
		}
		else
		if ( IsUp && !isNormal )
		{
			// the finishing ball of a won match: the opponent misses it
			swing(HIT.MISS, swingName(), JUMP_DELAY);
		}
		else
		{
			swing(HIT.BALL, swingName(), type == STRIKE_TYPE.LOB_SMASH ? JUMP_DELAY_LOB_SMASH : JUMP_DELAY);
		}
	}

	public void EndGame(bool won)
	{
		stop();
		play(won ? "Win" : "Lose");
	}

	private void swing(HIT h, string anim, float delay)
	{
		// a swing still waiting for its contact hits first
		if ( hit != HIT.NONE )
		{
			CancelInvoke("contact");
			contact();
		}
		hit = h;
		play(anim);
		if ( delay <= 0f )
		{
			contact();
		}
		else
		{
			Invoke("contact", delay);
		}
	}

	private void contact()
	{
		HIT h = hit;
		hit = HIT.NONE;
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		if ( h == HIT.NONE || !mind.IsPlaying() ) return;

		Vector3 pos = transform.position + new Vector3(0f, Declaration.STRIKE_FLAT_POINT_Y, 0f);
		if ( h == HIT.MISS )
		{
			Debug.Log("Player: missed the finishing ball");
			mind.EndGameWon();
			return;
		}
		else
		if ( h == HIT.BALL || h == HIT.SERVE )
		{
			mind.StrikeBall(this, h == HIT.SERVE, IsUp, perfect, pos);
		}
		else
		if ( h == HIT.MULTI_ME || h == HIT.MULTI_SERVE )
		{
			ServerMultiLogic.Instance.SendStrikeData();
			mind.StrikeBallMultiMe(this, h == HIT.MULTI_SERVE, IsUp);
		}
		else
		{
			mind.StrikeBallMultiUp(this, IsUp);
		}
		perfect = false;
		// back to the middle of the baseline, unless already running to the next ball
		if ( !moving )
		{
			changePos(spot(0f), Declaration.SPD_AFTER_STRIKE, false);
		}
	}

	private void stop()
	{
		CancelInvoke();
		hit = HIT.NONE;
		moving = false;
		perfect = false;
		InputStrike = false;
		WasPerfect = false;
	}

	private string swingName()
	{
		return strikeDir > 0 ? "Forehand" : "Backhand";
	}

	/// <summary>
	/// A spot just behind the own baseline, side units right of its centre.
	/// </summary>
	private Vector3 spot(float side)
	{
		MindBeh mind = MonoBehaviourSingleton<MindBeh>.Instance;
		Vector3 ld = mind.FieldLeftDown.position;
		Vector3 ru = mind.FieldRightUp.position;
		float z = IsUp ? ru.z + 0.5f : ld.z - 0.5f;
		return new Vector3((ld.x + ru.x) * 0.5f + side, transform.position.y, z);
	}

	private void dress(int skin, int tshirt, int shorts)
	{
		// the human wears the look chosen in the character menu
		if ( !IsUp )
		{
			skin = PersistenceData.Instance.SaveData.SkinIndex;
			tshirt = PersistenceData.Instance.SaveData.ShirtIndex;
			shorts = PersistenceData.Instance.SaveData.ShortsIndex;
		}
		if ( Wear == null )
		{
			Wear = GetComponentInChildren<PlayerWear>();
		}
		if ( Wear != null )
		{
			Wear.ChangeWear(skin, tshirt, shorts);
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
