/*
 * StrikeData describes one strike (ball position, court end point, direction, type, speed and
 * perfect flag). It can turn the strike into a pipe-separated string or mirror it around the
 * vertical axis. GhostData only holds a strike count.
 */
using UnityEngine;

public class GhostData
{
	public int StrikeCnt;
}

public class StrikeData
{
	public float BallSpeed;
	public Vector3 BallPosition;
	public Vector3 EndCourt;
    public Vector3 Dir;
	public Player.STRIKE_TYPE StrikeType;
	public bool IsPerfect;

	//----------------------------------------//

	public string GetData()
	{
		// Gives e.g. "1.00$0.50$-2.00|…|2|12.50|True": three vectors with $ between parts, the
		// enum as an int, the speed to two decimals, then the bool text. Number formatting follows
		// the current culture.
		string data = string.Empty;
		data += this.getVector(this.BallPosition) + "|";
		data += this.getVector(this.EndCourt) + "|";
		data += this.getVector(this.Dir) + "|";
		data += ((int)this.StrikeType) + "|";
		data += this.BallSpeed.ToString("0.00") + "|";
		data += this.IsPerfect.ToString();
		return data;
	}

	private string getVector(Vector3 v)
	{
		return v.x.ToString("0.00") + "$" + 
			v.y.ToString("0.00") + "$" +
			v.z.ToString("0.00");
	}

	public void MakeInvert()
	{
		// Negating x and z while keeping y turns each point half a turn around the vertical axis,
		// so applying it twice restores the data.
		this.BallPosition = new Vector3(-this.BallPosition.x, this.BallPosition.y, -this.BallPosition.z);
		this.EndCourt = new Vector3(-this.EndCourt.x, this.EndCourt.y, -this.EndCourt.z);
	    this.Dir = new Vector3(-this.Dir.x, this.Dir.y, -this.Dir.z);
	}

	//----------------------------------------//

	public override string ToString ()
	{
		return "[StrikeData]: " + this.BallPosition + "   " + this.EndCourt + "   " + this.Dir + "   " + this.StrikeType + "   " + this.BallSpeed + "   " + this.IsPerfect;
	}
}
