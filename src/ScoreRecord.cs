using UnityEngine;

/// <summary>
/// Plain pair of point totals, one for the local player and one for the opponent.
/// </summary>
public class ScoreRecord
{
    public int Me;
    public int Opponent;

    public ScoreRecord(int m, int o)
    {
        this.Me = m;
        this.Opponent = o;
    }
}
