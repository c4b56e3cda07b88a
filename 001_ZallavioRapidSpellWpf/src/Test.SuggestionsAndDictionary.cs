/*
 * Runs console benchmarks and checks for the spell checker. They cover suggestion speed over
 * repeated and varied misspellings, phonetic suggestion speed, word look-up, dictionary order and
 * boundaries, and memory use with and without a shared dictionary. Each test builds its own
 * RapidSpellChecker and reports failures through assertTrue, which prints but never throws, so
 * later tests still run. Most speed tests follow one pattern: a throwaway FindSuggestions call,
 * then Check on the text, then a timed loop of NextBadWord and FindSuggestions. ResourceDecoder
 * turns an encoded byte array into the word list that the order test compares against its own
 * sorted copy.
 */
using System;
using System.IO;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf
{
	public partial class Test
	{							

		/// <summary>
		/// Each benchmark sits in its own outer try, so an exception in one is printed and the next
		/// one still runs. The inner try around the timed loop means a failure partway through
		/// still prints the elapsed time.
		/// </summary>
		private void  testSuggestSpeed()
		{
			DateTime startTime;
			DateTime endTime;
			TimeSpan ts;
			RapidSpellChecker spellChecker;
			string textToCheck;
			double suggestSec;
			double wordsPerSec;

			try
			{
				GC.Collect();  // force garbage collection before we start
				spellChecker = new RapidSpellChecker();

				// Standard Benchmark: same as previous version's benchmark, for comparison purposes
				Console.Write("Testing Suggestion Speed Standard Benchmark (SPEED OPTIMIZATION):");
				textToCheck = "cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck";
				textToCheck = textToCheck + " cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				// Check runs before startTime is read, so its cost is not part of the measured
				// time.
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					// The loop ends when NextBadWord returns null. The parameterless
					// FindSuggestions is called once for each word it returns, and that is the
					// work being timed.
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				// The divisor is a fixed word count, not counted from the text, so it must change
				// if the text does. For example, 2.5 s gives 200/2.5 = 80 w/s. If 0 ms elapse, the
				// double division yields Infinity rather than throwing.
				wordsPerSec = 200/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			try
			{
				spellChecker = new RapidSpellChecker();
				Console.Write("Testing Suggestion Speed Standard Benchmark (CAPS):");
				textToCheck = "Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck";
				// Unlike the other blocks, this one warms up with a real lookup of the lowercase
				// misspelling and prints its suggestions, each followed by ", " including the
				// last.
				ArrayList suggestions = spellChecker.FindSuggestions("cheeck");
				foreach(string s in suggestions)
					Console.Write(s + ", ");
				Console.WriteLine();

				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				// Fixed divisor of 100 for this text; e.g. 4 s gives 25 w/s.
				wordsPerSec = 100/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			// Benchmark: same as above 100-word benchmarks, but SuggestSplitWords=true (more rigorous)... wouldn't be fair to compare with
			// previous version because suggestions are slightly better so naturally speed is SLOWER, even though this has been optimised
			try
			{
				spellChecker = new RapidSpellChecker();
				// The option is set right after construction, before any suggestion call, so every
				// timed suggestion in this block runs with it on.
				spellChecker.SuggestSplitWords = true;
				Console.Write("Testing Suggestion Speed Standard Benchmark (SPEED OPTIMIZATION) SuggestSplitWords ON:");
				textToCheck = "cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck cheeck";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				wordsPerSec = 100/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			// Capitalized: quite close to real-world checking, because many words are suggested/checked capitalized
			try
			{
				spellChecker = new RapidSpellChecker();
				Console.Write("Testing Suggestion Speed Standard Benchmark (Capitalized):");
				textToCheck = "Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck Cheeck";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				wordsPerSec = 100/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			// 20-word benchmarks for different suggestion algorithms
			try
			{
				spellChecker = new RapidSpellChecker();
				Console.Write("Testing Suggestion Speed Different Words:");
				// Twenty different misspellings of varied length replace the single repeated word,
				// matching the fixed divisor of 20 used below.
				textToCheck = "nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				wordsPerSec = 20/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			try
			{
				spellChecker = new RapidSpellChecker();
				Console.Write("Testing Suggestion Speed Correct Words:");
				// Every word here is spelled correctly. If none is flagged, the loop exits at
				// once, so the result mostly measures loop overhead and can print Infinity when no
				// time registers.
				textToCheck = "necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary necessary";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				wordsPerSec = 20/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			try
			{
				spellChecker = new RapidSpellChecker();
				Console.Write("Testing Suggestion Speed 3 Letter Words:");
				textToCheck = "fha fha fha fha fha fha fha fha fha fha fha fha fha fha fha fha fha fha fha fha ";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				wordsPerSec = 20/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			try
			{
				spellChecker = new RapidSpellChecker();
				Console.Write("Testing Suggestion Speed 3 Letter Words:");
				// Twenty varied three-letter words, as opposed to the single repeated word in the
				// previous block.
				textToCheck = "cak cek coe cew cts cee cds cwi csd ced ceq cwq cun cax cas ceq cef con cer cek ";
				spellChecker.FindSuggestions("a"); // so that dictionary is already loaded
				spellChecker.Check(textToCheck);

				startTime = System.DateTime.Now;
				try
				{
					while(spellChecker.NextBadWord() != null)
					{
						spellChecker.FindSuggestions();
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				suggestSec = ts.TotalMilliseconds/1000;
				wordsPerSec = 20/suggestSec;
				Console.Write(suggestSec+"s "+wordsPerSec+"w/s");
				Console.WriteLine();
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}

			Console.Write("Testing Phonetic Suggestion Speed Optimized For Speed:");
			try
			{
				RapidSpellChecker spark;
				spark = new RapidSpellChecker();
				// The suggestion method is switched before timing. No Check is done:
				// FindSuggestions is called directly with the word 90 times.
				spark.SetSuggestionsMethod(RapidSpellChecker.PHONETIC_SUGGESTIONS);
				startTime = System.DateTime.Now;
				for (int i=0;i<90;i++)
					spark.FindSuggestions("nesessary");
				endTime = System.DateTime.Now;
				ts = endTime - startTime;
				Console.WriteLine((90/(ts.TotalMilliseconds/1000))+"w/s");
				// Passes when the rate is above 2 words per second, that is when the 90 calls
				// finish in under 45 s.
				assertTrue(90 / (ts.TotalMilliseconds / 1000) > 2, "too slow!");
			}
			catch (ApplicationException e)
			{
				// Only ApplicationException is caught here. It ends the whole process with exit
				// code 0; any other exception type leaves this method.
				Console.WriteLine("\nError: Couldn't start RapidSpellChecker;\n"+e);
				System.Environment.Exit(0);
			}
		}

		private void  testMetaPhone()
		{
		}


		private void  testWordLookUp()
		{
			RapidSpellChecker spellCheckerTest;

			System.Console.WriteLine("Testing Word Look Up");
			spellCheckerTest = new RapidSpellChecker();
			// A word expected in the dictionary must be found, or the assertion message is
			// printed.
			assertTrue(spellCheckerTest.LookUp("containing"), "Failed Word Look Up");
		}


		/// <summary>
		/// Decodes the "wordlist" bytes and sorts a copy with ArrayList.Sort. Strings compare
		/// through their IComparable, which is culture-sensitive. The copy is then compared with
		/// the decoded order, position by position.
		/// </summary>
		private void  testDictionaryOrder()
		{
			ResourceDecoder resourceDecoderTest = new ResourceDecoder();

			System.Console.WriteLine("Testing Dictionary Order:");
			{
				ArrayList theDictionary;
				ArrayList sortedDictionary;
				bool testOk;
				StreamWriter sorted;

				theDictionary = new ArrayList();
				sortedDictionary = new ArrayList();
				testOk = true;

				resourceDecoderTest.DecodeWordList(theDictionary,WordList.ReadAll("wordlist"));
				sortedDictionary = (ArrayList) theDictionary.Clone();

				sortedDictionary.Sort();
				for (int i = 0; i < sortedDictionary.Count; i++)
				{
					// For decoded ["b","a"], the sorted copy is ["a","b"], so index 0 prints "_a_
					// not _b_". Only the first mismatch is reported. The whole sorted list is
					// written to sorteddic.rsl in the current directory, then the loop stops.
					if (!sortedDictionary[i].Equals(theDictionary[i]))
					{
						testOk = false;
						Console.WriteLine("_" + sortedDictionary[i] + "_ not _" + theDictionary[i] + "_");
						sorted = new StreamWriter("sorteddic.rsl");
						for (int j = 0; j < sortedDictionary.Count; j++)
						{
							sorted.WriteLine(sortedDictionary[j]);
						}
						sorted.Flush();
						sorted.Close();
						break;
					}
				}

				assertTrue(testOk, "Unsorted");
			}
		}


		private void  testDictionaryBoundaries()
		{
			RapidSpellChecker spellCheckerTest;

			System.Console.WriteLine("Testing Dictionary Boundaries:");
			spellCheckerTest = new RapidSpellChecker();

			// The two words sit at opposite alphabetical ends; both must be found.
			assertTrue(spellCheckerTest.LookUp("a"), "Failed Upper Limit");
			assertTrue(spellCheckerTest.LookUp("zymurgy"), "Failed Lower Limit");
		}

		/// <summary>
		/// Compares heap growth for five checkers that each keep their own dictionary against five
		/// that set ShareDictionary, printing a dot per checker and then the growth.
		/// </summary>
		private void  testSharedDictionary()
		{
			// create an array of spell checkers
			System.Console.Write("Testing Shared Dictionary:");
			int numOfCheckers = 5;
			long startMemory, endMemory;
			RapidSpellChecker[] spellCheckers;

			try
			{
				System.Console.WriteLine(" Unshared mem-");
				System.Console.Write("|");
				// GetTotalMemory(true) forces a collection before reading, so the difference
				// reflects live objects. The array keeps every checker reachable until endMemory
				// is read.
				startMemory = System.GC.GetTotalMemory(true);
				spellCheckers = new RapidSpellChecker[numOfCheckers];
				for (int i=0; i<numOfCheckers; i++)
				{
					spellCheckers[i] = new RapidSpellChecker();
					spellCheckers[i].ShareDictionary = false;
					// Check and FindSuggestions are called on each checker so that whatever it
					// builds on first use is included in the measurement.
					spellCheckers[i].Check("aaaa");
					spellCheckers[i].FindSuggestions("aaaa");
					System.Console.Write(".");
				}
				endMemory = GC.GetTotalMemory(true);
				// Long integer division by 1000, so 2,345,678 bytes prints as 2345.
				System.Console.Write((endMemory-startMemory)/1000);
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}
			System.Console.WriteLine("");
			try
			{
				System.Console.WriteLine(" Shared mem-");
				System.Console.Write("|");
				startMemory = System.GC.GetTotalMemory(true);
				spellCheckers = new RapidSpellChecker[numOfCheckers];
				for (int i=0; i<numOfCheckers; i++)
				{
					spellCheckers[i] = new RapidSpellChecker();
					// The flag is set before the checker is first used, the same point at which
					// the unshared block sets it to false.
					spellCheckers[i].ShareDictionary = true;
					spellCheckers[i].Check("aaaa");
					spellCheckers[i].FindSuggestions("aaaa");
					System.Console.Write(".");
				}
				endMemory = GC.GetTotalMemory(true);
				System.Console.Write((endMemory-startMemory)/1000);
			}
			catch (System.Exception e){
				Console.WriteLine(e);
			}
			System.Console.WriteLine("");
		}

		/// <summary>
		/// Prints the BEL character followed by the message when b is false. It never throws, so
		/// the caller continues after a failed check.
		/// </summary>
		private void  assertTrue(bool b, System.String m)
		{
			if (!b)
			{
				System.Console.WriteLine('\u0007' + "!assertion failed: " + m);
			}
		}
	}

	/// <summary>
	/// Turns a byte array into a list of lines. It first shifts every byte, then decodes the bytes
	/// as UTF-8 or UTF-16, then splits on newlines. The decoder is kept together with the encoding
	/// name it was made for.
	/// </summary>
	class ResourceDecoder
	{
		System.Text.UnicodeEncoding unicodeEncoding = new System.Text.UnicodeEncoding();
		System.Text.UTF8Encoding utf8Encoding = new System.Text.UTF8Encoding();
		/// <summary>
		/// No decoder exists until the first DecodeWordList call picks one; decoderType records
		/// which name it was picked for.
		/// </summary>
		System.Text.Decoder uniDecoder = null;
		String decoderType = "";

		public ResourceDecoder()
		{ }

		public int DecodeWordList(ArrayList list, byte[] bytes)
		{
			// "Unicode" selects UnicodeEncoding, which with its default constructor is
			// little-endian UTF-16.
			return DecodeWordList(list, bytes, "Unicode");
		}

		public int DecodeWordList(ArrayList list, byte[] bytes, String encoding)
		{
			int charCount = 0;

			// work out which encoding we've been asked for
			if (!decoderType.Equals(encoding))
			{
				// A decoder is made only when the requested name differs from the previous call's.
				// A name other than "UTF8" or "Unicode" leaves uniDecoder unchanged, which is null
				// on the first call, yet still updates decoderType.
				if (encoding.Equals("UTF8"))
					uniDecoder = utf8Encoding.GetDecoder();
				if (encoding.Equals("Unicode"))
					uniDecoder = unicodeEncoding.GetDecoder();
				
				// update decoder type
				decoderType = encoding;
			}
			// Locking the list keeps callers that share it from interleaving the Clear and the
			// AddRange.
			lock(list)
			{
				list.Clear();
				// The caller's array is rewritten in place, so passing the same array twice shifts
				// its bytes twice.
				for	(int i=0;i<bytes.Length;i++)
				{
					bytes[i] = decodeByte(bytes[i]);
				}
				// work out how many chars in decoded data
				if (encoding.Equals("Unicode"))
					charCount = bytes.Length/2;
				// UTF-16 uses two bytes per char here, so 10 bytes give 5 chars. For UTF-8 the
				// count comes from the already shifted bytes. An unmatched name leaves charCount
				// at 0.
				if (encoding.Equals("UTF8"))
					charCount = utf8Encoding.GetCharCount(bytes);

				// decode bytes into chars
				char[] chars = new char[charCount];
				// The whole shifted array is decoded into chars in one call.
				uniDecoder.GetChars(bytes,0,bytes.Length,chars,0);

				// Splitting on newline alone means "a\nb\n" yields "a", "b" and a final empty
				// entry, and any carriage return stays attached to its word.
				string str = new String(chars);
				// copy into array list
				list.AddRange(str.Split("\n".ToCharArray()));
				return list.Count;
			}
		}
		/// <summary>
		/// Computes (b-50)%256. C#'s % keeps the sign of the left operand, so b = 10 gives -40,
		/// which the cast to byte wraps to 216 in an unchecked context. b = 200 simply gives 150.
		/// </summary>
		private byte decodeByte(int b)
		{
	        return (byte)((b-50)%256);
		}
	}
}
