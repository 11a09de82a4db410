/// <summary>
/// Static flags shared across scenes; the credits scene sets HasAlreadyCompletedGame.
/// </summary>
public static class SessionData
{
	public static bool IsDebugMode;
	public static bool IsOculusMode;
	public static bool HasAlreadyCompletedGame = false;
}
