/*
 * Holds two scores, Me and Opponent, set once by the constructor.
 */
using UnityEngine;

public class ScoreRecord
{
    public int Me;
    public int Opponent;

    public ScoreRecord(int me, int opponent)
    {
        this.Me = me;
        this.Opponent = opponent;
    }
}
