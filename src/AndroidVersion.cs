/// <summary>
/// The store an Android build is made for, or none.
/// </summary>
public enum AndroidVersion {
	none,
	google,
	amazon
}
