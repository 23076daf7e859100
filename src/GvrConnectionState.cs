/// <summary>
/// Enumerates connection states, from Error at minus one to Connected at three.
/// </summary>
public enum GvrConnectionState {
	Error = -1,
	Disconnected = 0,
	Scanning = 1,
	Connecting = 2,
	Connected = 3,
}
