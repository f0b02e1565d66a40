/// <summary>
/// GameSetting
/// <para> Sound and music switches; GD loads and saves them. </para>
/// </summary>
public class GameSetting {
	public static bool bSoundOn = true;
	public static bool bMusicOn = true;
}
