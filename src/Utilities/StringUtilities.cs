using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PlayLauncher.Utilities
{
	public static class StringUtilities
	{
		/// <summary>
		/// Dates come from the database as US text, for example "9/24/2019 10:30:00 AM". Text that is
		/// no date gives DateTime.MinValue.
		/// </summary>
		public static DateTime ConvertStringToDateTime(string text)
		{
			DateTime result;
			if (DateTime.TryParse(text, CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out result))
				return result;
			return DateTime.MinValue;
		}

		/// <summary>
		/// Replaces every oldValue in text with newValue; a null or empty text comes back as it is.
		/// </summary>
		public static string SafeReplace(string text, string oldValue, string newValue, bool ignoreCase)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			return text.Replace(oldValue, newValue, ignoreCase, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The RTF text of the box's whole document.
		/// </summary>
		public static string GetRtfStringFromRichTextBox(RichTextBox richTextBox)
		{
			TextRange range = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
			using (MemoryStream stream = new MemoryStream())
			{
				range.Save(stream, DataFormats.Rtf);
				return Encoding.ASCII.GetString(stream.ToArray());
			}
		}
	}
}
