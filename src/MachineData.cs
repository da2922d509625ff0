/*
 * Holds tuning values for a machine opponent, with Shots kept as comma-separated integers.
 * ChangeShots parses that list and rewrites it in a random order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class MachineData : ScriptableObject
{
    public string Shots;
    public Vector2 RangeA;
    public Vector2 RangeB;
    public float Scale;
    public Vector2 BallSpeed;

    public void ChangeShots()
    {
        string[] shotsStr = this.Shots.Split(',');
        List<int> shotsTab = new List<int>();
        for (int i = 0; i != shotsStr.Length; ++i)
        {
            shotsTab.Add(Convert.ToInt32(shotsStr[i]));
        }
        this.Shots = string.Empty;
        for (int i = 0; i != shotsStr.Length; ++i)
        {
            // Each pass picks and removes a random remaining entry, so the result is a shuffle
            // with no repeats, e.g. "1,2,3" may become "3,1,2".
            int choice = UnityEngine.Random.Range(0, shotsTab.Count);
            int val = shotsTab[choice];
            shotsTab.RemoveAt(choice);
            this.Shots += val;
            if (i < shotsStr.Length - 1)
            {
            	this.Shots += ",";
            }
        }
    }
}
