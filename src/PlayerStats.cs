using System;

/// <summary>
/// Player statistics kept in SaveData; it has no members yet.
/// </summary>
[Serializable]
public class PlayerStats
{
}
