/*
 * Tracks one pending ball contact for a player. The caller runs Update each frame; after a 0.1 s
 * delay it starts the player running toward Player.intersectPoint and counts TTIntersect down. On
 * reaching zero it reports a ready strike (1) or a miss (-1), and Recycling then resets the Timer.
 */
using UnityEngine;

public class FourData
{
	public Timer Timer;			//Timer de fallo

	public float TTIntersect;
	public BallLogic Ball;
	public Player Player;

	public bool DelayUse = false;
	private float toDelay = 0.1f;

	public FourData ( ){

	}

	//RETURN 0 = NADA, 1= Listo Golpear, -1 = Fallo
	public int Update(GameLogic gameLogic)
	{
		toDelay -= Time.deltaTime;
		if(!DelayUse  && toDelay <= 0 )
		{
			DelayUse = true;
			delayStartBall();
		}
		TTIntersect -= Time.deltaTime;

		if(TTIntersect <= 0)
		{	
			if(Player.IsUp)
			{
				if(gameLogic.Type != GameLogic.GAME_TYPE.G_MULTI)
				{
					Player.PrepareToStrike(Ball.IsNormal, Ball.StrikeType);
				}
				return 1;
			}

			if(!Player.IsUp && Player.InputStrike)
			{
				Player.PrepareToStrike(Ball.IsNormal, Ball.StrikeType);
				Player.InputStrike = false;
				return 1;
			}

			//falló el toque
			Timer.SetFailTxt();
			return -1;
		}
		return 0;
	}
	private void delayStartBall()
	{
		float distIntersect  = (this.Player.transform.position - Player.intersectPoint).magnitude;
		float speedIntersect = distIntersect / TTIntersect;

		// Average speed needed to arrive in time; above SPD_TO_BALL only half the excess is added,
		// so 6 against a limit of 4 runs at 5.
		if( speedIntersect > Declaration.SPD_TO_BALL)
		{
			this.Player.changePos(Player.intersectPoint, Declaration.SPD_TO_BALL + (speedIntersect - Declaration.SPD_TO_BALL) * 0.5f, true);
		}
		else
		{
			this.Player.changePos(Player.intersectPoint, Declaration.SPD_TO_BALL, true);
		}	
	}
		
	public void Recycling(bool isMachineMode)
	{
		if(this.Timer != null)
		{
			if(isMachineMode)
			{
				this.Timer.ClearLine();
			}
			else
			{
				this.Timer.AfterStrike();
			}
		}
	}
}
