/// <summary>
/// How the VR scene begins on its next load: "start" plays the intro, "normal" the questions,
/// "crash1" to "crash3" go back to a question, "success" plays the closing sequence.
/// </summary>
public class reset_value {
	public static string reset = "start";
}
