using System;

namespace SpellChecker {
	/// <summary>
	/// This enum defines the different form level services that are available. UI Elements needing at 
	/// a form level can register themselves every time they become visible.
	/// </summary>
	[Flags]
	public enum FormLevelServiceType {
		SpellCheck = 0x1,
		FindReplace = 0x2,
		/// <summary>
		/// HasFlag is true for both SpellCheck and FindReplace.
		/// </summary>
		FlaggedWords = SpellCheck | FindReplace
	}
}
