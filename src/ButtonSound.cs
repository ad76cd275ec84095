public class ButtonSound {
	/// <summary>
	/// The chosen cat; each cat has its own button sound.
	/// </summary>
	public static int catIndex;

	public static void PlayButtonSound () {
		SoundManager.PlaySFX ("button_cat" + (catIndex + 1));
	}
}
