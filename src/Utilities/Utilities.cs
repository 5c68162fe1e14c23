using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace PlayLauncher.Utilities
{
	public static class Utilities
	{
		/// <summary>
		/// Starts exe in its own folder; with wait true this returns once that program has ended.
		/// </summary>
		public static void Run(string exe, string arguments, bool wait)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(exe, arguments);
			startInfo.WorkingDirectory = Path.GetDirectoryName(exe);
			using (Process process = Process.Start(startInfo))
			{
				if (wait)
					process.WaitForExit();
			}
		}

		/// <summary>
		/// The number that the digits of the version's first length characters make, so "1.7.4.7.8"
		/// gives 17478; text with no digits gives 0.
		/// </summary>
		public static int ConvertVersionToInt(string version, int length)
		{
			if (string.IsNullOrEmpty(version))
				return 0;
			string digits = new string(version.Substring(0, Math.Min(length, version.Length)).Where(char.IsDigit).ToArray());
			return digits == string.Empty ? 0 : Convert.ToInt32(digits);
		}

		/// <summary>
		/// The letter's place in the alphabet, A or a being 1; empty text gives 0.
		/// </summary>
		public static int ConvertAlphaToInt(string alpha)
		{
			if (string.IsNullOrEmpty(alpha))
				return 0;
			return char.ToUpper(alpha[0]) - 'A' + 1;
		}

		public static void TripleBeep(int frequency1, int frequency2, int frequency3)
		{
			Console.Beep(frequency1, 100);
			Console.Beep(frequency2, 100);
			Console.Beep(frequency3, 100);
		}
	}
}
