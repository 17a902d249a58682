/// <summary>
/// The free version shows ads; the paid one does not.
/// </summary>
public enum Version {
	free,
	paid
}
