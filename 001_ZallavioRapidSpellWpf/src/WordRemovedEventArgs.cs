/*
 * Event data carrying the removed word as a string, set once by the constructor.
 */
using System;

namespace Zallavio.RapidSpell.Wpf
{
	public class WordRemovedEventArgs : EventArgs
	{
		private string word;

		public string Word
		{
			get {
				return word;
			}
		}

		public WordRemovedEventArgs(string word)
		{
			this.word = word;
		}
	}
}
