/*
 * A Unity asset of per-player values: score, ball speed pair, RectScale, name and look indices.
 */
using UnityEngine;
using System;

[Serializable]
public class PlayerData : ScriptableObject
{
    public float Score;
    public Vector2 BallSpeed;
    public float RectScale;
    public string Name;
    public int LookSkin;
    public int LookTShirt;
    public int LookShorts;
}
