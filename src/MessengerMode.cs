/// <summary>
/// Chooses whether a broadcast requires a registered listener.
/// </summary>
public enum MessengerMode {
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}
