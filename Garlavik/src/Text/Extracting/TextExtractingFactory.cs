using System;
using System.Linq;

namespace Garlavik.Text.Extracting
{
	/// <summary>
	/// Takes from a text the part that a named extraction keeps.
	/// </summary>
	public interface ITextExtracting
	{
		string Extract(string text);
	}

	/// <summary>
	/// Creates a text extraction by its name. "IllegalCharacters" keeps a text without its control
	/// characters (001 UserResume.GetNameOrEmail passes names and e-mails through it).
	/// </summary>
	public static class TextExtractingFactory
	{
		public static ITextExtracting Create(string name)
		{
			switch (name)
			{
				case "IllegalCharacters":
					return new IllegalCharactersExtracting();
				default:
					throw new NotSupportedException("No text extraction is named " + name + ".");
			}
		}

		private sealed class IllegalCharactersExtracting : ITextExtracting
		{
			public string Extract(string text)
			{
				return new string(text.Where(c => !char.IsControl(c)).ToArray());
			}
		}
	}
}
