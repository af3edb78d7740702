/// <summary>
/// Selects which ad provider ShowAdmob's interstitial methods use.
/// </summary>
public class GameContext
{
	public const int ADMOB_GOOOGLE = 1;
	public const int ADMOB_STARTAPP = 2;
	public static int typeAdmob = ADMOB_GOOOGLE;
}
