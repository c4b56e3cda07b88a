using System;
using System.IO;

namespace Zallavio.RapidSpell.Wpf.Options
{
	/// <summary>
	/// Event data; handlers can both read and assign RequiredStream.
	/// </summary>
	public class NeedStreamEventArgs:EventArgs{
		
		private Stream requiredStream;
		/// <summary>
		/// Will be the required stream that does not exist
		/// </summary>
		public Stream RequiredStream{
			get{return requiredStream;}
			set{requiredStream=value;}
		}
	}
}
