using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Text;

namespace Zallavio.RapidSpell.Wpf.Options{
	/// <summary>
	/// This class is used to store the options for the RapidSpell WPF controls.
	/// </summary>
	public class UserOptions{

		/// <summary>
		/// Load(), Save() and Delete() return at once when this is false and keep the current
		/// options and the stored ones.
		/// </summary>
		private bool _Enabled = true;
		/// <summary>
		/// Set to false to prevent loading or saving of user's options.
		/// </summary>
		public bool Enabled{
			get{ return _Enabled; }
			set{ _Enabled = value; }
		}
		
		/// <summary>
		/// Where this options file will be saved to.
		/// </summary>
		public enum StorageType	{
			/// <summary>
			/// IsolatedStorage in user profile
			/// </summary>
			IsolatedStorage = 0,
			/// <summary>
			/// Actual FileSystem
			/// </summary>
			FileSystem = 1,
			/// <summary>
			/// Custom Stream (either specified directly in property or via event NeedCustomStream)
			/// </summary>
			Stream = 2
		};
		/// <summary>
		/// Load, Save and Delete all pick their stream from this value each time they run, so
		/// changing it between calls switches where options are read and written.
		/// </summary>
		private StorageType _StorageLocation = StorageType.IsolatedStorage;
		/// <summary>
		/// Cotnrols where the options file will be saved to. FileSystem will ask Windows for permission to
		/// write to file system, if on a LocalIntranet a sample reg file is supplied that will grant this permission. 
		/// If on Internet Zone (found when accessing a .aspx page though the internet for example) the 
		/// control should be switched to use Stream and to save the options to a file or database resource 
		/// that is not a part of the .aspx processing code (since that resource will require write premissions)
		/// that then grant the required permissions to the physical file or database user.
		/// </summary>
		public StorageType StorageLocation{
			get{ return this._StorageLocation; }
			set{ this._StorageLocation = value; }
		}
		
		private bool _CheckAsYouType;
		/// <summary>
		/// If true, the control will check words as the user types.
		/// </summary>
		public bool CheckAsYouType{get{return this._CheckAsYouType;}}

		private UserDictionary _UserDictionary;
		public UserDictionary UserDictionary{
			get{return this._UserDictionary;}
			set{this._UserDictionary = value;}
		}
		
		/// <summary>
		/// If true, the control will check for suggestions from the user dictionary, if not it only checks if
		/// the word is in the user dictionary (i.e. acknowledges its correctness.
		/// </summary>
		bool _IncludeUserDictionaryInSuggestions;
		/// <summary>
		/// If true, the control will check for suggestions from the user dictionary, if not it only checks if
		/// the word is in the user dictionary (i.e. acknowledges its correctness.
		/// </summary>
		public bool IncludeUserDictionaryInSuggestions{get{return this._IncludeUserDictionaryInSuggestions;}}

		private bool _IgnoreWordsWithDigits;
		/// <summary>
		/// If true, the control will not check words containing digits (i.e. letters standard 0-9 in any 
		/// alphabet.
		/// </summary>
		public bool IgnoreWordsWithDigits {get{return this._IgnoreWordsWithDigits;}}

		private bool _IgnoreURLs;
		/// <summary>
		/// If true, the control will not check words that are urls or email addresses.
		/// </summary>
		public bool IgnoreURLsAndEmailAddresses {get{return this._IgnoreURLs;}}

		private bool _IgnoreCapitalized;
		/// <summary>
		/// If true, the control will not check words starting with a capital letter.
		/// </summary>
		public bool IgnoreCapitalizedWords{get{return this._IgnoreCapitalized;}}

		private bool _AllowMixedCase;
		/// <summary>
		/// If true, the control will not check for words that are spelled with some upper and some
		/// lower case letters (i.e. HeLLO, that are not wrong, just should be all lower case or all
		/// upper case or only the first letter capitalized.
		/// </summary>
		public bool AllowMixedCase{get{return this._AllowMixedCase;}}

		private bool _AllowAnyCase;
		/// <summary>
		/// If true, the control will recognise words that are not in the dictionary at all 
		/// with any capitalization.
		/// </summary>
		public bool AllowAnyCase{get{return this._AllowAnyCase;}}

		private bool _FindSuggestions;
		/// <summary>
		/// If true, the control will check to present the user with a list of suggestions.
		/// </summary>
		public bool FindSuggestions {get{return this._FindSuggestions;}}
		//end options-------------------
		
		/// <summary>
		/// Sets the options of this SpellCheckerOptions to the specified values.
		/// </summary>
		public virtual void SetUserOptions( bool checkAsYouType,
			bool includeUserDictionaryInSuggestions,
			bool ignoreWordsWithDigits,
			bool ignoreURLsAndEmailAddresses,
			bool ignoreCapitalizedWords,
			bool allowMixedCase,
			bool allowAnyCase,
			bool findSuggestions,
			bool isTrackPoint)
		{
			// All eight fields are set before the snapshot below is taken, so the snapshot holds
			// the new values.
			this._CheckAsYouType = checkAsYouType;
			this._IncludeUserDictionaryInSuggestions = includeUserDictionaryInSuggestions;
			this._IgnoreWordsWithDigits = ignoreWordsWithDigits;
			this._IgnoreURLs = ignoreURLsAndEmailAddresses;
			this._IgnoreCapitalized = ignoreCapitalizedWords;
			this._AllowMixedCase = allowMixedCase;
			this._AllowAnyCase = allowAnyCase;
			this._FindSuggestions = findSuggestions;

			// Passing true marks a save or load point. The copy becomes the baseline that
			// OptionsHaveChanged and ChangeMaintainsCheckValidity compare against. Load(Stream)
			// passes true.
			if (isTrackPoint){
				originalSettings = this.Clone();
			}
		}

		/// <summary>
		/// Creates a new UserOptions with the same option properties as this one.
		/// </summary>
		public virtual UserOptions Clone(){
			// The copy only carries the eight option values, not Enabled, StorageLocation,
			// UserDictionary, the file name or the streams.
			UserOptions _SCO = new UserOptions();
			// This call must pass false for isTrackPoint. True would make the copy clone itself
			// again, recursing without end.
			_SCO.SetUserOptions(this.CheckAsYouType,
				this.IncludeUserDictionaryInSuggestions,
				this.IgnoreWordsWithDigits,
				this.IgnoreURLsAndEmailAddresses,
				this.IgnoreCapitalizedWords,
				this.AllowMixedCase,
				this.AllowAnyCase,
				this.FindSuggestions,
				false);
			return _SCO;
		}

		/// <summary>
		/// The options as they were at the last save or load of user options.
		/// </summary>

		UserOptions originalSettings = null;

		/// <summary>
		/// Determines whether the options have changed since the last save or load of 
		/// user options. This method can be used to show an re-check dialog to the 
		/// user if they change the settings but the text may already have been checked
		/// with the old settings - it is up to the developer to call this method and 
		/// respond as they need to, no further support is provided to ensure the text
		/// is re-checked.
		/// </summary>
		public virtual bool OptionsHaveChanged(){
			// With no baseline yet, any state counts as changed.
			if (originalSettings == null){
				return true;
			} else{
				// Unlike ChangeMaintainsCheckValidity, this also compares CheckAsYouType.
				return 
					!(
					(originalSettings.AllowAnyCase == this.AllowAnyCase &&
					originalSettings.AllowMixedCase == this.AllowMixedCase &&
					originalSettings.CheckAsYouType == this.CheckAsYouType &&
					originalSettings.FindSuggestions == this.FindSuggestions &&
					originalSettings.IgnoreCapitalizedWords == this.IgnoreCapitalizedWords &&
					originalSettings.IgnoreURLsAndEmailAddresses == this.IgnoreURLsAndEmailAddresses &&
					originalSettings.IgnoreWordsWithDigits == this.IgnoreWordsWithDigits)
					&&
					(originalSettings.IncludeUserDictionaryInSuggestions == this.IncludeUserDictionaryInSuggestions)
					);
			}
		}

		/// <summary>
		/// Determines whether stored highlights are still valid, i.e. no option other than
		/// Enabled and CheckAsYouType has changed since the last save or load of user options.
		/// Returns false if no options were saved or loaded yet.
		/// </summary>
		public virtual bool ChangeMaintainsCheckValidity(){
			// With no baseline, this returns false, so the first Save reports that a recheck is
			// needed.
			if (originalSettings == null){
				return false;
			}
			// CheckAsYouType is left out, so toggling only that option keeps existing highlights
			// valid.
			return	
				originalSettings.AllowAnyCase == this.AllowAnyCase &&
					originalSettings.AllowMixedCase == this.AllowMixedCase &&
					originalSettings.FindSuggestions == this.FindSuggestions &&
					originalSettings.IgnoreCapitalizedWords == this.IgnoreCapitalizedWords &&
					originalSettings.IgnoreURLsAndEmailAddresses == this.IgnoreURLsAndEmailAddresses &&
					originalSettings.IgnoreWordsWithDigits == this.IgnoreWordsWithDigits &&
					originalSettings.IncludeUserDictionaryInSuggestions == this.IncludeUserDictionaryInSuggestions;
		}
		public event OptionsSavedEventHandler OptionsSaved;

		/// <summary>
		/// This is a relative name. For FileSystem it resolves against the process's current
		/// directory; for IsolatedStorage it names a file inside the store.
		/// </summary>
		private string settingsFileName = "RapidSpell_UserSettings.xml";
		/// <summary>
		/// Returns the underlying XML options file name (not including the path)
		/// </summary>
		public string UserOptionsFileName{
			get{return this.settingsFileName;}
			set{this.settingsFileName = value;}
		}

		//storage action methods--------------------
		/// <summary>
		/// Deletes any data previously stored for this 
		/// UserOptions object.
		/// </summary>
		public void Delete(){
			if (Enabled == false)
				return;
			// Opening the save stream creates or truncates the stored file, and closing it at once
			// leaves it empty. With Stream storage and no stream supplied, the save stream is null
			// and this line throws NullReferenceException.
			this.CreateTruncatedSaveStream().Close();
		}
		
		/// <summary>
		/// Occurs when OnRecheckDocumentRequest is called.
		/// </summary>
		public event EventHandler RecheckDocumentRequest;
		
		private IsolatedStorageFile GetStore(){
			// User plus Assembly scope gives one store per Windows user per assembly identity, so
			// it is not separated per application.
			IsolatedStorageFile _ISF = IsolatedStorageFile.GetStore(IsolatedStorageScope.User 
				| IsolatedStorageScope.Assembly, null, null);
			return _ISF;
		}

		
		/// <summary>
		/// Loads stored user preferences.
		/// 
		/// If nothing was stored - the current options are kept.
		/// </summary>
		public void Load(){
			if (Enabled == false)
				return;

			Stream _LoadStream;
			if (StorageLocation == StorageType.IsolatedStorage){
				IsolatedStorageFile _ISF = GetStore();
				// OpenOrCreate makes a first run get an empty file instead of
				// FileNotFoundException. The empty file then fails to parse with XmlException,
				// which Load(Stream) swallows, so the current options stay.
				_LoadStream = new IsolatedStorageFileStream(this.settingsFileName, FileMode.OpenOrCreate, _ISF);
			} else if (StorageLocation == StorageType.FileSystem){
				// As above, a missing file is created empty rather than failing.
				_LoadStream = new System.IO.FileStream(this.settingsFileName, FileMode.OpenOrCreate, FileAccess.Read); 
			} else{
				// A handler may supply a new stream. If it leaves RequiredStream null, the last
				// CustomStreamForLoading is used, which may be a stream an earlier handler
				// supplied.
				if (this.NeedCustomStreamForLoading != null){
					NeedStreamEventArgs args = new NeedStreamEventArgs();
					NeedCustomStreamForLoading(
						this,
						args
						);
					if (args.RequiredStream != null)
						this.CustomStreamForLoading = args.RequiredStream;
				}
				_LoadStream = this.CustomStreamForLoading;
			}
				
			// Load(Stream) closes the reader, and with it this stream, so a custom stream serves
			// one load only.
			this.Load(_LoadStream);
		}

		/// <summary>
		/// A delegate for handling events where the class using the control needs to
		/// supply a stream.
		/// </summary>
		public delegate void NeedStreamEventHandler(object sender, NeedStreamEventArgs e);

		/// <summary>
		/// Occurs when the control is subscribed ot NeedCustomStreamForLoading, and control is attempting to get the latest
		/// set of user options to use. If you do not set e.RequiredStream data in your subscriber
		/// to this event, the control will use CustomStreamForLoading to try to get the user options. 
		/// </summary>
		public event NeedStreamEventHandler NeedCustomStreamForLoading;


		/// <summary>
		/// Occurs when the control is subscribed ot NeedCustomStreamForSaving, and control is attempting to save the latest
		/// set of user options. If you do not set e.RequiredStream data in your subscriber
		/// to this event, the control will use CustomStreamForSaving to try to get the user options. 
		/// </summary>
		public event NeedStreamEventHandler NeedCustomStreamForSaving;

		/// <summary>
		/// Loads data from a system stream.
		/// 
		/// A stream is retreived from the system (in some way unknown by the caller of this method)
		/// and the stream is passed to this method to actually load the user options.
		/// </summary>
		/// <param name="userOptionsStream">A readable stream from which the the user options will be loaded</param>
		public virtual void Load(Stream userOptionsStream){
			XmlDocument _XmlDoc = new XmlDocument();
			XmlTextReader _XmlRdr = new XmlTextReader(userOptionsStream);
			// With DTDs prohibited and no resolver, a DOCTYPE raises XmlException and nothing
			// outside the stream is fetched. That exception is swallowed below and the options are
			// kept.
			_XmlRdr.DtdProcessing = DtdProcessing.Prohibit;
			_XmlRdr.XmlResolver = null;
			try
			{
				// Only XmlException is caught. A missing element gives a null node, and the
				// NullReferenceException from InnerText propagates after the reader is closed.
				_XmlDoc.Load(_XmlRdr);

				//xml----------------------
				bool _CheckAsYouType = _XmlDoc.SelectSingleNode("Settings/CheckAsYouType").InnerText.ToUpper() == "TRUE";
				bool _UseUserDictionaryInSuggestions = 
					_XmlDoc.SelectSingleNode("Settings/IncludeUserDictionaryInSuggestions").InnerText.ToUpper() == "TRUE";
				bool _IgnoreWordsWithDigits = _XmlDoc.SelectSingleNode("Settings/IgnoreWordsWithDigits").InnerText.ToUpper() == "TRUE";
				bool _IgnoreURLsAndEmailAddresses = 
					_XmlDoc.SelectSingleNode("Settings/IgnoreURLsAndEmailAddresses").InnerText.ToUpper() == "TRUE";
				bool _IgnoreCapitalizedWords = _XmlDoc.SelectSingleNode("Settings/IgnoreCapitalizedWords").InnerText.ToUpper() == "TRUE";
				bool _AllowMixedCase = _XmlDoc.SelectSingleNode("Settings/AllowMixedCase").InnerText.ToUpper() == "TRUE";
				bool _AllowAnyCase = _XmlDoc.SelectSingleNode("Settings/AllowAnyCase").InnerText.ToUpper() == "TRUE";
				bool _ShowSuggestions = _XmlDoc.SelectSingleNode("Settings/FindSuggestions").InnerText.ToUpper() == "TRUE";
				//--------------------

				this.SetUserOptions( _CheckAsYouType,
					_UseUserDictionaryInSuggestions,
					_IgnoreWordsWithDigits,
					_IgnoreURLsAndEmailAddresses,
					_IgnoreCapitalizedWords,
					_AllowMixedCase,
					_AllowAnyCase,
					_ShowSuggestions, true);
			}catch(XmlException)	{}
			finally{
				// This runs on every path and also closes the underlying stream.
				_XmlRdr.Close();
			}
		}

		Stream _CustomStreamForSaving;
		/// <summary>
		/// A stream that this control can seek to save the user options to.
		/// </summary>
		public Stream CustomStreamForSaving{
			get{return this._CustomStreamForSaving;}
			set{this._CustomStreamForSaving = value;}
		}
		/// <summary>
		/// A stream that this control can seek to load the user options from.
		/// </summary>
		Stream _CustomStreamForLoading;
		/// <summary>
		/// A stream that this control can seek to load the user options from.
		/// </summary>
		public Stream CustomStreamForLoading{
			get{return this._CustomStreamForLoading;}
			set{this._CustomStreamForLoading = value;}
		}

		private Stream CreateTruncatedSaveStream(){
			Stream _SaveStream;
			if (StorageLocation == StorageType.IsolatedStorage){
				IsolatedStorageFile _ISF = GetStore();
				// FileMode.Create makes a new file or overwrites an existing one.
				_SaveStream = new IsolatedStorageFileStream(this.settingsFileName,
					FileMode.Create, _ISF);
			} else if (StorageLocation == StorageType.FileSystem){
				// As for IsolatedStorage, FileMode.Create makes the file on first use or empties it.
				_SaveStream = new System.IO.FileStream(this.settingsFileName, FileMode.Create, FileAccess.Write); 
			} else{
				// Same selection rule as loading: the handler's stream wins, otherwise the last
				// CustomStreamForSaving is used.
				if (this.NeedCustomStreamForSaving != null){
					NeedStreamEventArgs args = new NeedStreamEventArgs();
					NeedCustomStreamForSaving(
						this,
						args
						);
					if (args.RequiredStream != null)
						this.CustomStreamForSaving = args.RequiredStream;
				}
				_SaveStream = this.CustomStreamForSaving;
			}
			return _SaveStream;
		}
		

		/// <summary>
		/// Saves the user preferences.
		/// </summary>
		public void Save(){
			if (Enabled == false)
				return;
			// Save(Stream) closes the writer and with it this stream.
			Save(CreateTruncatedSaveStream());
		}

		/// <summary>
		/// Saves the user preferences to a system stream.
		/// 
		/// A stream is retreived from the system (in some way unknown by the caller of this method)
		/// and the stream is passed to this method to actually save the user options to it.
		/// </summary>
		public virtual void Save(Stream stream){
			bool recheckNeeded = false;

			XmlWriter meWriter = null;
			try
			{
				meWriter = new XmlTextWriter(stream, Encoding.UTF8);
				// Writes an XML declaration with standalone="yes".
				meWriter.WriteStartDocument(true);
				meWriter.WriteStartElement("Settings");
				// bool.ToString gives "True" or "False", which the uppercase comparison in
				// Load(Stream) accepts.
				meWriter.WriteElementString("CheckAsYouType", "", CheckAsYouType.ToString());
				meWriter.WriteElementString("IncludeUserDictionaryInSuggestions", "", IncludeUserDictionaryInSuggestions.ToString());
				meWriter.WriteElementString("IgnoreWordsWithDigits", "", IgnoreWordsWithDigits.ToString());
				meWriter.WriteElementString("IgnoreURLsAndEmailAddresses", "", IgnoreURLsAndEmailAddresses.ToString());
				meWriter.WriteElementString("IgnoreCapitalizedWords", "", IgnoreCapitalizedWords.ToString());
				meWriter.WriteElementString("AllowMixedCase", "", AllowMixedCase.ToString());
				meWriter.WriteElementString("AllowAnyCase", "", AllowAnyCase.ToString());
				meWriter.WriteElementString("FindSuggestions", "", FindSuggestions.ToString());
				meWriter.WriteEndElement();
				meWriter.WriteEndDocument();
			}finally{
				if (meWriter != null)
					meWriter.Close();
			}

			// This must run before the baseline is replaced on the next line. Otherwise the
			// comparison would be against the current values and never report a recheck.
			recheckNeeded = !this.ChangeMaintainsCheckValidity();
			
			// Save sets the baseline directly instead of through SetUserOptions. If the write
			// throws, neither this nor the event happens.
			this.originalSettings = this.Clone();

			if (this.OptionsSaved != null)
				this.OptionsSaved(this, new OptionsSavedEventArgs(recheckNeeded));
		}

		/// <summary>
		/// Raises the RecheckDocumentRequest event.
		/// </summary>
		public void OnRecheckDocumentRequest(EventArgs e)
		{
			if (this.RecheckDocumentRequest != null)
				this.RecheckDocumentRequest(this,e);	
		}
	}

}
