/// <summary>
/// Tournament.Status codes: -1 locked, 0 enabled, 1 done.
/// </summary>
public enum ETournStatus
{
	NoAvailable = -1,
	Started = 0,
	Won = 1
}
