/// <summary>
/// Where a stored value lives; the game session is the only store.
/// </summary>
public enum PrefsSource
{
	GameSession
}
