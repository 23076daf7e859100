/// <summary>
/// Enumerates controller API statuses, with Ok as zero and Error as minus one.
/// </summary>
public enum GvrControllerApiStatus {
	Error = -1,
	Ok = 0,
	Unsupported = 1,
	NotAuthorized = 2,
	Unavailable = 3,
	ApiServiceObsolete = 4,
	ApiClientObsolete = 5,
	ApiMalfunction = 6,
}
