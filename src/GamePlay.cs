/// <summary>
/// Which build this is: the free version for the Amazon appstore.
/// </summary>
public class GamePlay {
	public static Version version = Version.free;
	public static AndroidVersion androidversion = AndroidVersion.amazon;
}
