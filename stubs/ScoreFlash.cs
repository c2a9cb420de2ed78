// Plain stand-in for the score-flash asset: Push shows the message by printing it.
public class ScoreFlash
{
	public static void Push(string message) => System.Console.WriteLine("Score flash " + message);
}
