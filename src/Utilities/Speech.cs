using System.Speech.Synthesis;

namespace PlayLauncher.Utilities.SpeechFunctions
{
	public static class Speech
	{
		public static void Say(string text)
		{
			Say(text, 0, VoiceGender.NotSet, VoiceAge.NotSet);
		}

		/// <summary>
		/// Speaks the text at the given rate (-10 to 10) in the installed voice that best fits the
		/// gender and age.
		/// </summary>
		public static void Say(string text, int rate, VoiceGender gender, VoiceAge age)
		{
			using (SpeechSynthesizer synthesizer = new SpeechSynthesizer())
			{
				synthesizer.Rate = rate;
				synthesizer.SelectVoiceByHints(gender, age);
				synthesizer.Speak(text);
			}
		}
	}
}
