public class CustomLocalization {
	public static string language;
}
