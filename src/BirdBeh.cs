/*
 * A bird sits where Lunch puts it until an active ball from PoolBall comes near. It then flies
 * toward x = ±10 and finally parks at Declaration.TRASH through Clear. Active gates all per-frame
 * work.
 */
using UnityEngine;

public class BirdBeh : MonoBehaviour {
	private Vector3 target;
	private float distance;
	private Vector3 dir;

	public bool Active;

	public SpriteRenderer Sprite;
	public BasicPool PoolBall;

	private STATE state;
	public enum STATE
	{
		S_INVALID,
		S_FLY_RUN,
		S_SIT
	}

	private Animator animator;

	public void Clear()
	{
		Active = false;
		state = STATE.S_INVALID;
		transform.position = Declaration.TRASH;
	}
	public void Lunch(Vector3 toPosition)
	{
		Sprite.flipX = Random.value > 0.5f;

		Active = true;
		state = STATE.S_SIT;

		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}

		target = toPosition;
		transform.position = new Vector3(target.x, target.y, target.z);

		dir = (target - transform.position).normalized;

		animator.Play("Anim_BirdSit", 0, 0f);
	}


	private void Update()
	{
		if (!Active)
		{
			return;
		}

		if (state == STATE.S_FLY_RUN)
		{
			Vector3 pos = transform.position;

			// Moves 13 units per second, and distance counts down the remaining path so the bird
			// is cleared once it has covered the full length.
			Vector3 velocity = dir * Time.deltaTime * 13;
			pos += velocity;
			distance -= velocity.magnitude;

			transform.position = pos;

			if (distance <= 0f)
			{
				Clear();
			}
		}
		else if (state == STATE.S_SIT)
		{
			if (scareByBall())
			{
				animator.Play("Anim_BirdFly", 0, 0f);
				state = STATE.S_FLY_RUN;
				float z = transform.position.z;
				// Integer Random.Range excludes its upper bound, so the flight height is 3 to 29.
				// A flipped sprite sends the bird toward x = -10.
				float y = Random.Range(3, 30);
				float x = 10;
				if (Sprite.flipX)
				{
					x = -10;
				}
				target = new Vector3(x, y, z);
				dir = (target - transform.position).normalized;
				distance = (transform.position - target).magnitude;
			}
		}
	}

	private bool scareByBall()
	{
		for (int i = 0; i < PoolBall.Pool.Count; i++)
		{
			if (!PoolBall.Pool[i].activeSelf)
			{	
				continue;
			}

			// A squared distance under 1.5 means any active ball within about 1.22 units scares
			// the bird.
			if ((PoolBall.Pool[i].transform.position - transform.position).sqrMagnitude < 1.5f)
			{
				return true;
			}
		}
		return false;
	}
}
