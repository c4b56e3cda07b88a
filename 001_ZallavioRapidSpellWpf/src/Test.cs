/*
 * Exercises the spell checker and its word-boundary iterators by hand. Each private method builds
 * a fresh RapidSpellChecker, SimpleTextBoundary or CustomWordIterator and feeds it fixed text, a
 * word list or a dictionary file. It then prints the results or passes conditions with messages to
 * assertTrue. Checking follows one pattern: Check loads the text, then NextBadWord is called until
 * it returns null, so each bad word is read once, in order. Methods that set
 * Thread.CurrentThread.CurrentCulture leave it changed for later calls on the same thread, and
 * several read hard-coded local files that must exist.
 */
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;
using System.IO;
using Zallavio.RapidSpell;
using System;
using System.Threading;
using System.Collections;

namespace Zallavio.RapidSpell.Wpf {
	/// <summary>
	/// Test class with routines for manual testing.
	/// </summary>
	public partial class Test {
		/// <summary>
		/// Feeds tokens that mix letters and digits and prints whatever is still reported, so
		/// number handling is judged by eye; nothing is asserted.
		/// </summary>
		private void testIgnoreNumbers() {
			RapidSpellChecker r = new RapidSpellChecker();
			r.Check("7878uhsdiuf shdfiui87878");
			BadWord bw;
			while ((bw = r.NextBadWord()) != null) {
				Console.WriteLine(bw.Word);
			}
		}
		/// <summary>
		/// Reports bad words but skips listed placeholder names that sit inside square brackets,
		/// deciding this only by string searches around each bad word's start and end positions.
		/// </summary>
		private void testM() {
			String txt = "hello, this is [blahh blahgh] arbitrary text [firstname] [lastname] and sommme [lastname] [dfsdf]";
			RapidSpellChecker r = new RapidSpellChecker();
			r.Check(txt);
			BadWord bw;
			String[] ignoreWordsInSquarebackets = new String[] { "firstname", "lastname" };
			int start;
			int end;
			int p;
			bool ignore = false;
			while ((bw = r.NextBadWord()) != null) {

				// Reset for each word; otherwise one ignored word would suppress every later one.
				ignore = false;
				//does this error need ignored in the square brackets
				if (Array.IndexOf(ignoreWordsInSquarebackets, bw.GetWord()) > -1) {
					start = bw.GetStartPosition();
					end = bw.GetEndPosition();

					// LastIndexOf with a start index and a count scans backward from start over
					// start characters, down to index 1, to find the closest ']' before the word;
					// for "[firstname]" starting at 46 that is the ']' at 28.
					p = txt.LastIndexOf(']', start, start);
					// When there is no earlier ']', the search for an opening bracket runs back to
					// the text start.
					if (p < 0) p = 0;
					// Looks for '[' between the previous ']' and the word (indices p+1 up to
					// start), meaning the word follows an unclosed opening bracket; in the example
					// the scan over 29..46 finds '[' at 45.
					if (txt.LastIndexOf('[', start, start - p) > -1) {
						// The next '[' after the word bounds the forward search, so a ']'
						// belonging to a later bracket pair is not counted; in the example it is
						// at 57.
						p = txt.IndexOf('[', end);
						// Without a later '[', the search for ']' runs to the end of the text.
						if (p < 0) p = txt.Length;
						// A ']' between end and that bound closes the pair; with end at 55 the
						// two-character scan finds ']' at 55, so the word lies inside brackets and
						// is skipped.
						if (txt.IndexOf(']', end, p - end) > -1) {
							ignore = true;
						}
					}
				}
				if (!ignore) {
					Console.WriteLine(":" + bw.GetWord());
				}
			}
		}
		/// <summary>
		/// Prints suggestions for a two-letter input to show how very short words are handled.
		/// </summary>
		private void testShortWords() {
			Console.Write("Test Short Words:");
			RapidSpellChecker r = new RapidSpellChecker();
			foreach (String s in r.FindSuggestions("ti"))
				Console.WriteLine("\t" + s);
		}

		/// <summary>
		/// Every reported word must carry the duplicate reason; the first text holds no
		/// misspellings, so any other reason means a valid word was flagged.
		/// </summary>
		private void testDuplicate() {
			Console.Write("Test Duplicates:");
			RapidSpellChecker r = new RapidSpellChecker();
			r.Check("OK VANCOUVER TABLE Vancouver Table table, Vancouver.  Vancouver, is is here.");
			BadWord bw;
			while ((bw = r.NextBadWord()) != null) {
				if (bw.Reason != BadWord.REASON_DUPLICATE) assertTrue(false, "wrong reason " + bw.Word);
				// "Vancouver." and the following "Vancouver," are adjacent only across a period,
				// so a sentence end must break duplicate detection.
				if (bw.Word.Equals("Vancouver")) assertTrue(false, "failed to consider period");
				// Only "is is" is printed as a marker; "Table table" is expected to be reported as
				// well but is not checked here.
				if (bw.Word == "is") Console.Write("1.");
			}
			// Without "OK" and "TABLE", "VANCOUVER Vancouver" becomes an adjacent pair, so a case
			// difference must still count as a duplicate.
			r.Check("VANCOUVER Vancouver Table table, Vancouver.  Vancouver, is is here.");
			bw = r.NextBadWord();
			if (bw.Reason != BadWord.REASON_DUPLICATE) assertTrue(false, "wrong reason " + bw.Word);
			if (!bw.Word.Equals("Vancouver")) assertTrue(false, "failed on first word with case diff.");
			// Expected order traced through the text: "Vancouver" from "VANCOUVER Vancouver",
			// "table" from "Table table", then "is" from "is is"; the period-separated pair yields
			// nothing.
			bw = r.NextBadWord();
			if (!bw.Word.Equals("table")) assertTrue(false, "failed on table.");
			bw = r.NextBadWord();
			if (!bw.Word.Equals("is")) assertTrue(false, "picked up wrong word.");
			// After the last duplicate, NextBadWord must return null rather than another word.
			bw = r.NextBadWord();
			if (bw != null) assertTrue(false, "failed to end properly.");
			Console.Write("2.");

			// With IgnoreXML set, markup-heavy text is checked and all bad words are drained
			// without assertions, so this part only shows whether checking tagged text completes.
			r.IgnoreXML = true;
			r.Check("<font face='Arial'><h2>RapidSpell Web .NET</h2><p>This is a demonstration using a simple HTML text editor.<ul><li>Works beautifully with Dart's PowerWEB TextBox</li><li>Built-in interfaces for the most popular 3rd Party controls + core support for all 3rd Party controls</li><li>Works with HTML/Rich text boxes in as many ways as regular text boxes</li><li><b>Robustt</b> <i>HTLM</i> mark-<font color=blue>pu handeling</font></li></ul><p>Spell check and correct the text in this box to see how RapidSpell handles HTML (change the size of the pop-up at run-time or design-time, if desired).<p>If you have any questions please contact technical sales at sales@vendor.example<p style='background-color: #eeeeee; padding:6px;'>How to use with Rich/HTML text controls;<br>1. In RapidSpellWebLauncher, set the TextComponentInterface to the type of text control being used<br>2. In RapidSpellWebLauncher, set IgnoreXML to true</p></font>");
			while ((bw = r.NextBadWord()) != null) {
			}
			Console.WriteLine();


		}

		/// <summary>
		/// Repeats both dictionary checks under every specific culture, to show whether lookups and
		/// suggestions depend on the current culture.
		/// </summary>
		private void testCultures() {
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
			for (int i = 0; i < cultures.Length; i++) {
				CultureInfo ci = cultures[i];

				// Changing the thread culture affects testDictDictionary and everything after this
				// loop on the same thread; the last culture in the array stays in effect.
				Thread.CurrentThread.CurrentCulture = ci;
				Console.WriteLine(ci);
				//test to ensure dict file *original* dictonary
				testDictDictionary();

				Console.WriteLine("Testing DLL Dictionary:");
				// No DictFilePath is set, so this checker uses its default dictionary, and the
				// same assertions as testDictDictionary run against it.
				RapidSpellChecker checker = new RapidSpellChecker();
				StreamReader sr = File.OpenText("c:\\dev\\work\\components\\rapidspell\\dotnet\\DEV\\wordlist.txt");
				string S = sr.ReadToEnd();
				sr.Close();
				checker.Check(S);
				BadWord bw;
				// Errors while iterating are printed rather than rethrown, so one failing culture
				// does not stop the remaining ones.
				try {
					while ((bw = checker.NextBadWord()) != null) {
						Console.WriteLine(bw.GetWord() + " not in the dict file!");
					}
				}
				catch (Exception e) {
					Console.WriteLine(e);
				}
				assertTrue(checker.LookUp("émigré"), "émigré not found");
				assertTrue(!checker.LookUp("émigrézz"), "émigrézz found!?");
				assertTrue(checker.LookUp("émigrés"), "émigrés not found");
				assertTrue(checker.LookUp("AA"), "AA not found");
				// FindSuggestions returns an ArrayList, so the first entry is cast to string; the
				// expected correction must be ranked first.
				assertTrue(((string)checker.FindSuggestions("nesessary")[0]).Equals("necessary"), "suggestions failed");
			}
		}

		/// <summary>
		/// Checks a full word list against a separate dictionary file under a Norwegian culture;
		/// each printed word is one that the dictionary does not accept.
		/// </summary>
		private void testNorwegian() {
			Thread.CurrentThread.CurrentCulture = new CultureInfo("nb-NO");

			Console.WriteLine("Testing NB Dict Dictionary:");
			RapidSpellChecker checker = new RapidSpellChecker();
			checker.DictFilePath = "c:\\dev\\support\\norweign dict\\norweign dict\\norwegian2.dict";
			string S;
			StreamReader sr = File.OpenText("c:\\dev\\support\\norweign dict\\norweign dict\\norwegian-wordlist.txt");
			S = sr.ReadToEnd();
			sr.Close();
			checker.Check(S);
			try {
				BadWord bw;
				while ((bw = checker.NextBadWord()) != null) {
					Console.WriteLine(bw.GetWord() + " not in the dict file!");
				}
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// Works like the Norwegian check, but also prints whether each word was flagged as a
		/// duplicate or as unknown, since a word list can repeat entries.
		/// </summary>
		private void testFrench() {
			Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-CH");

			Console.WriteLine("Testing FR Dict Dictionary:");
			RapidSpellChecker checker = new RapidSpellChecker();
			checker.DictFilePath = "c:\\dev\\work\\components\\rapidspell\\lexicons\\packaging\\whole\\fr-french-v2-whole\\dist\\lib\\dotnet\\fr-french-v2-whole.dict";
			string S;
			StreamReader sr = File.OpenText("c:\\dev\\work\\components\\rapidspell\\lexicons\\packaging\\whole\\fr-french-v2-whole\\etc\\wordlist.txt");
			S = sr.ReadToEnd();
			sr.Close();
			checker.Check(S);
			try {
				BadWord bw;
				while ((bw = checker.NextBadWord()) != null) {
					Console.WriteLine(bw.GetWord() + " not in the dict file! " + (bw.Reason == BadWord.REASON_DUPLICATE ? "Duplicate" : "Not in dic"));
				}
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
		}

		/// <summary>
		/// After the word list, checks how a suggestion is ranked and then how German compound
		/// words are handled.
		/// </summary>
		private void testGerman() {
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");

			Console.WriteLine("Testing DE Dict Dictionary:");
			RapidSpellChecker checker = new RapidSpellChecker();

			checker.DictFilePath = "C:\\Dev\\work\\components\\rapidspell\\lexicons\\packaging\\whole\\DICT-DE-DE-German\\dist\\lib\\dotnet\\DICT-DE-DE-German.dict";
			string S;
			StreamReader sr = File.OpenText("C:\\Dev\\work\\components\\rapidspell\\lexicons\\packaging\\whole\\DICT-DE-DE-German\\etc\\wordlist.txt");
			S = sr.ReadToEnd();
			sr.Close();
			checker.Check(S);
			try {
				BadWord bw;
				while ((bw = checker.NextBadWord()) != null) {
					Console.WriteLine(bw.GetWord() + " not in the dict file!" + (bw.Reason == BadWord.REASON_DUPLICATE ? "Duplicate" : "Not in dic"));
				}
			}
			catch (Exception e) {
				Console.WriteLine(e);
			}
			assertTrue(((string)checker.FindSuggestions("carreichendem")[0]).Equals("darreichendem"), "suggestions failed");

			// Both settings are applied before checking a single joined word made of dictionary
			// words, which must then produce no bad word.
			checker.CheckCompoundWords = true;
			checker.LanguageParser = LanguageType.GERMAN;
			checker.Check("Wörterbuchsprache");
			assertTrue(checker.NextBadWord() == null, "Compound word not OK'd");
		}

		/// <summary>
		/// FindAnagrams fills the list passed in rather than returning one; the capacity of 6 is
		/// only an initial size.
		/// </summary>
		private void testFindAnagrams() {
			Console.Write("Testing anagrams of 'post':");

			ArrayList anagrams = new ArrayList(6);
			RapidSpellChecker r = new RapidSpellChecker();
			r.FindAnagrams("post", anagrams);
			foreach (string s in anagrams) {
				Console.Write(s + ":");
			}
			Console.WriteLine();
		}
		private void testCapitals() {
			Console.Write("Test Capitals:");
			RapidSpellChecker r = new RapidSpellChecker();
			r.Check("OK VANCOUVER TABLE Vancouver Table Is table");
			// All-caps and capitalized forms of dictionary words, including "Is", must produce no
			// bad word at all.
			BadWord bw;
			while ((bw = r.NextBadWord()) != null) assertTrue(false, "capitals " + bw.Word);
			// The lower-case form "ymca" must still be rejected.
			assertTrue(!r.LookUp("ymca"), "ymca");
			Console.WriteLine();
		}
		/// <summary>
		/// The same string fails first and passes once CheckCompoundWords is on, so the flag alone
		/// changes the outcome.
		/// </summary>
		private void testCompoundWords() {
			Console.WriteLine("Testing compound words:");
			RapidSpellChecker r = new RapidSpellChecker();
			assertTrue(!r.LookUp("thisthetest"), "Compound word failure 1");
			r.CheckCompoundWords = true;
			assertTrue(r.LookUp("thisthetest"), "Compound word failure 2");
			ArrayList words = new ArrayList(5);
			// FindCompoundWords returns true and fills the list with the parts; the expected order
			// is "test", "the", "this", the reverse of their order in the input.
			assertTrue(r.FindCompoundWords("thisthetest", words), "Failed to find subwords");
			assertTrue(((string)words[0]).Equals("test") && ((string)words[1]).Equals("the") && ((string)words[2]).Equals("this"), "Failed to find correct subwords");
			// Compound checking must not accept a string just because it can be cut into short
			// pieces.
			assertTrue(!r.LookUp("aaaaa"), "Failed to ignore incorrect compound");
		}

		/// <summary>
		/// Asks for suggestions on short inputs against a test dictionary; the results are
		/// discarded, so this only shows that the calls complete.
		/// </summary>
		private void testShortSuggestions() {
			Console.WriteLine("Testing short suggestions:");
			RapidSpellChecker r = new RapidSpellChecker();
			r.DictFilePath = "c:\\dev\\work\\components\\rapidspell\\dotnet\\PROJECT\\test.dict";
			r.FindSuggestions("ike");
			r.FindSuggestions("eler");
		}
		/// <summary>
		/// With hyphen lookup on, each hyphen-separated part must be a word: "fun-conomic" fails on
		/// its second part and "fun-economic-tests-isdsd" on its fourth. A leading or trailing
		/// hyphen leaves one part, so "fun-" and "-fun" pass while "ftn-" and "-ftn" fail.
		/// </summary>
		private void testLookIntoHyphens() {
			Console.WriteLine("Testing Look into hyphens:");
			RapidSpellChecker r = new RapidSpellChecker();
			assertTrue(r.LookUp("fun-economic"), "Failed to look into hyphen: fun-economic");
			assertTrue(!r.LookUp("fun-conomic"), "Failed to look identify bad word: fun-conomic");
			assertTrue(r.LookUp("fun-economic-tests"), "Failed to look into hyphen: fun-economic-tests");
			assertTrue(!r.LookUp("fun-economic-tests-isdsd"), "Failed to look into hyphen: fun-economic-tests-isdsd");
			assertTrue(r.LookUp("fun-"), "Failed to look into hyphen: fun-");
			assertTrue(r.LookUp("-fun"), "Failed to look into hyphen: -fun");
			assertTrue(!r.LookUp("ftn-"), "Failed to look into hyphen: fun-");
			assertTrue(!r.LookUp("-ftn"), "Failed to look into hyphen: -fun");
			// With the option off, the whole hyphenated string is looked up as one word and must
			// fail.
			r.LookIntoHyphenatedText = false;
			assertTrue(!r.LookUp("fun-economic"), "Failed to NOT look into hyphen: fun-economic");
		}

		/// <summary>
		/// Requests suggestions for every line of the word list and discards them; it shows only
		/// that suggestion finding completes over the whole list.
		/// </summary>
		private void testSuggestAllDictionary() {
			Console.WriteLine("Testing Suggest All Dictionary:");
			RapidSpellChecker checker = new RapidSpellChecker();
			string line;
			StreamReader sr = File.OpenText("c:\\dev\\work\\components\\rapidspell\\dotnet\\DEV\\wordlist.txt");
			while ((line = sr.ReadLine()) != null) {
				checker.FindSuggestions(line);
			}
			sr.Close();
		}

		/// <summary>
		/// Checks the word list against a dictionary file, printing every word the file rejects. It
		/// then checks accented forms, an all-caps entry and the top suggestion.
		/// </summary>
		private void testDictDictionary() {
			Console.WriteLine("Testing Dict Dictionary:");
			RapidSpellChecker checker = new RapidSpellChecker();
			checker.DictFilePath = "c:\\dev\\work\\components\\rapidspell\\dotnet\\DEV\\us-english-v2-whole.dict";
			string S;
			StreamReader sr = File.OpenText("c:\\dev\\work\\components\\rapidspell\\dotnet\\DEV\\wordlist.txt");
			S = sr.ReadToEnd();
			sr.Close();
			checker.Check(S);
			BadWord bw;
			while ((bw = checker.NextBadWord()) != null) {
				Console.WriteLine(bw.GetWord() + " not in the dict file!");
			}
			assertTrue(checker.LookUp("émigré"), "émigré not found");
			assertTrue(!checker.LookUp("émigrézz"), "émigrézz found!?");
			assertTrue(checker.LookUp("émigrés"), "émigrés not found");
			assertTrue(checker.LookUp("AA"), "AA not found");
			assertTrue(((string)checker.FindSuggestions("nesessary")[0]).Equals("necessary"), "suggestions failed");
		}
		private void testIgnoreCapitals() {
			Console.WriteLine("Testing Ignore Capitals:");
			RapidSpellChecker checker = new RapidSpellChecker();
			// With capitalized words ignored, all-caps strings such as "A" and "ZZ" must pass
			// LookUp.
			checker.SetIgnoreCapitalizedWords(true);
			assertTrue(checker.LookUp("A"), "Didnt ignore capitalized word.");
			assertTrue(checker.LookUp("ZZ"), "Didnt ignore capitalized word.");
		}

		/// <summary>
		/// For consideration ranges 1, 11, 21 up to 4991 (500 runs), measures how many suggestions
		/// the checker finds and how fast, writing one CSV line per range.
		/// </summary>
		private void testOptimalRadius() {
			Console.WriteLine("Testing Optimal Radius, to file radius-results.csv:");
			StreamWriter sw = new StreamWriter("radius-results.csv");
			for (int i = 1; i < 5000; i += 10) {
				try {
					// A new checker per range keeps each run from reusing state built during the
					// previous range.
					RapidSpellChecker checker = new RapidSpellChecker();
					double[] accumulator = new double[2];
					accumulator[0] = 0;
					checker.SetConsiderationRange(i);
					Console.Write(i + ":");
					string S = "nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr nesessary werer porttch qween derck pitie caq piw poty asd poy mun vurm zoox cerv sere qop retchw oire itr ";
					checker.Check(S);
					// The clock starts after Check, so the timing covers only iterating bad words
					// and finding their suggestions.
					DateTime one = DateTime.Now;
					try {
						while (checker.NextBadWord() != null) {
							// The parameterless FindSuggestions is called right after NextBadWord,
							// which is the word it is meant to work on.
							ArrayList suggests = checker.FindSuggestions();
							accumulator[0] += suggests.Count;
						}
					}
					catch (Exception e) {
						Console.WriteLine(e);
					}
					DateTime two = DateTime.Now;
					TimeSpan interval = two - one;
					double seconds = interval.TotalMilliseconds / 1000.0;
					// The rate assumes the sample holds 200 words (a 20-word set repeated ten
					// times); a run of 0.5 seconds gives 400 words per second.
					double wordsPerSecond = 200.0 / seconds;
					accumulator[1] = wordsPerSecond;
					Console.Write(seconds + "s " + wordsPerSecond + "w/s");
					Console.WriteLine();
					// Columns are range, total suggestion count and words per second.
					sw.WriteLine(i + "," + accumulator[0] + "," + accumulator[1]);
				}
				catch (Exception e) {
					Console.WriteLine(e);
				}
			}
			sw.Close();
		}


		/// <summary>
		/// Each timing includes construction plus the first LookUp and FindSuggestions, so any work
		/// done on first use is counted; the two blocks compare the default dictionary with a
		/// dictionary file.
		/// </summary>
		private void testInstantiateSpeed() {
			Console.Write("Testing Startup Speed With MDict Assembly:");
			try {
				DateTime one = DateTime.Now;
				RapidSpellChecker bs1 = new RapidSpellChecker();
				bs1.LookUp("a");
				bs1.FindSuggestions("a");
				DateTime two = DateTime.Now;
				TimeSpan interval = two - one;
				Console.WriteLine(interval.TotalMilliseconds + "ms");
			}
			catch (Exception e) {
				Console.WriteLine("\nError: \n" + e);
			}

			Console.Write("Testing Startup Speed With Dict File:");
			try {
				DateTime one = DateTime.Now;
				RapidSpellChecker bs1 = new RapidSpellChecker();
				bs1.DictFilePath = "c:\\dev\\work\\components\\rapidspell\\dotnet\\DEV\\us-english-v2-whole.dict";
				bs1.LookUp("a");
				bs1.FindSuggestions("a");
				DateTime two = DateTime.Now;
				TimeSpan interval = two - one;
				Console.WriteLine(interval.TotalMilliseconds + "ms");
			}
			catch (Exception e) {
				Console.WriteLine("\nError: \n" + e);
			}
		}

		/// <summary>
		/// Runs the boundary cases through CustomWordIterator wrapped around a SimpleTextBoundary,
		/// and adds email handling. Following(n) gives the next boundary after n and Preceding(n)
		/// the last one before n; both a word's start and its end count as boundaries.
		/// </summary>
		private void testCustomWordIterator() {
			Console.WriteLine("Testing CustomWordIterator:");
			SimpleTextBoundary b = new SimpleTextBoundary();

			CustomWordIterator w = new CustomWordIterator(b);
			w.SetTreatEmailsAsWords(true);

			// Positions: "one" 0-2, "two" 4-6, "three" 8-12, the first email-like token 14-27,
			// "this" 29-32, "is." 34-36, the second token 38-52 and "wr" 54-55, for a length of
			// 56.
			w.SetText("one two three test@email.com this is. t.et3@email.com wr");

			//Test forward processing
			assertTrue((w.Following(0) == 3), "s.following() 0");
			assertTrue(w.IsBoundary(w.Following(0)), "IsBoundary");
			assertTrue((w.Following(3) == 4), "s.following() 3");
			assertTrue(w.IsBoundary(w.Following(3)), "IsBoundary");
			assertTrue((w.Following(4) == 7), "s.following() 4");
			assertTrue(w.IsBoundary(w.Following(4)), "IsBoundary");
			assertTrue((w.Following(7) == 8), "s.following() 7");
			assertTrue(w.IsBoundary(w.Following(7)), "IsBoundary");
			assertTrue((w.Following(8) == 13), "s.following() 8");
			// With emails treated as words, the token starting at 14 ends at 28; with the option
			// off, its '@' at 18 ends a word there.
			assertTrue((w.Following(14) == 28), "s.following() 14");
			assertTrue(!(w.Following(14) == 18), "s.following() 14a");
			w.SetTreatEmailsAsWords(false);
			assertTrue((w.Following(14) == 18), "s.following() 14b");
			assertTrue(!(w.Following(14) == 28), "s.following() 14c");
			// Restored so that the backward checks see each email token as one word.
			w.SetTreatEmailsAsWords(true);

			//test prevoius
			assertTrue((w.Preceding(0) == -1), "s.preceding() 0");
			// Preceding(0) is -1 because nothing lies before the start; position 47 is inside the
			// second email token, so its start, 38, is returned.
			assertTrue((w.Preceding(1) == 0), "s.preceding() 1");
			assertTrue((w.Preceding(6) == 4), "s.preceding() 6");
			assertTrue((w.Preceding(7) == 4), "s.preceding() 7");
			assertTrue((w.Preceding(8) == 7), "s.preceding() 8");
			assertTrue((w.Preceding(9) == 8), "s.preceding() 9");
			assertTrue((w.Preceding(19) == 14), "s.preceding() 19");
			assertTrue((w.Preceding(20) == 14), "s.preceding() 20");
			assertTrue((w.Preceding(21) == 14), "s.preceding() 21");
			assertTrue((w.Preceding(47) == 38), "s.preceding() 47:" + w.Preceding(47));
			// Following(56) starts at the text length, past the last boundary, and is expected to
			// throw; reaching the next assertion means it did not.
			try {
				assertTrue((w.Following(56) == 56), "s.following() 56");
				assertTrue(false, "no exception");
			}
			catch (Exception e) {
				assertTrue(true, "correct exception " + e);
			}
			// Punctuation and the opening quote before "two" form no word: from 3 the next
			// boundary is 6, the start of "two".
			w.SetText("one! 'two three?");
			//0 2 4 6
			assertTrue((w.Following(0) == 3), "s.following() 0");
			assertTrue((w.Following(3) == 6), "s.following() 3");

			// Leading spaces are skipped, so the first boundary is the start of "one" at 2.
			w.SetText("  one two three");
			// 0 2 4 6 8 13
			assertTrue((w.Following(0) == 2), "spaces");

			// yes, yes, don't try this at home - a single quote is a real word
			w.SetText("don't   couldn't 'quote'");
			//               0 2 4 6 8 10121416 18       23
			assertTrue((w.Following(0) == 5), "s.following() 0");
			// Apostrophes inside "don't" and "couldn't" stay part of the word, ending them at 5
			// and 16, while the quotes at 17 and 23 fall outside "quote", giving boundaries 18 and
			// 23.
			assertTrue((w.Following(8) == 16), "s.following() 8");
			assertTrue((w.Following(16) == 18), "s.following() 16");
			assertTrue((w.Following(18) == 23), "s.following() 18");

			//Previous test
			w.SetText("don't   couldn't ");
			//                0 2 4 6 8 10121416 18      22
			assertTrue((w.Preceding(5) == 0), "s.Preceding() 0");
			// Stepping back from each word's end lands on that word's start, 0 and 8, so the inner
			// apostrophe is no boundary.
			assertTrue((w.Preceding(16) == 8), "s.Preceding() 8");

			//Leading and trailing single quote tests, from old word-iterator tests
			w.SetText("sho'ufld");   // 0 2 4 6 8
			// "sho'ufld" is one word from 0 to 8 by default, and position 4 after the apostrophe
			// is no boundary.
			assertTrue((w.Preceding(4) == 0), "s.Preceding() 0");
			assertTrue((w.Following(4) == 8), "s.following() 4");
			assertTrue((!w.IsBoundary(4)), "s.IsBoundary 4");

			w.SetText("'dogn't'"); // 0 1        67   9
			// In "'dogn't'" the word runs from 1 to 7 between the outer quotes, so Preceding(7) is
			// 1 and Preceding(8) is 7.
			assertTrue((w.Following(0) == 1), "s.following() 0");
			assertTrue((w.Preceding(7) == 1), "s.Preceding() 7");
			assertTrue((w.Preceding(8) == 7), "s.Preceding() 8");
			assertTrue(w.IsBoundary(1), "s.IsBoundary 1");
		}

		/// <summary>
		/// Runs the same boundary cases on SimpleTextBoundary directly, without email handling, and
		/// adds sentence-end and hyphen cases.
		/// </summary>
		private void testSimpleTextBoundary() {
			Console.WriteLine("Testing SimpleTextBoundary:");
			SimpleTextBoundary b = new SimpleTextBoundary();

			b.SetText("one two three");
			//0 2 4 6 8 13
			//Test forward processing
			assertTrue((b.Following(0) == 3), "s.following() 0 " + b.Following(0));
			// In "one two three" the boundaries are 0, 3, 4, 7, 8 and 13; Following(13) has no
			// next boundary and is expected to throw.
			assertTrue(b.IsBoundary(b.Following(0)), "IsBoundary");
			assertTrue((b.Following(3) == 4), "s.following() 3");
			assertTrue(b.IsBoundary(b.Following(3)), "IsBoundary");
			assertTrue((b.Following(4) == 7), "s.following() 4");
			assertTrue(b.IsBoundary(b.Following(4)), "IsBoundary");
			assertTrue((b.Following(7) == 8), "s.following() 7");
			assertTrue(b.IsBoundary(b.Following(7)), "IsBoundary");
			assertTrue((b.Following(8) == 13), "s.following() 8");

			//test prevoius
			assertTrue((b.Preceding(0) == -1), "s.preceding() 0");
			assertTrue((b.Preceding(1) == 0), "s.preceding() 1");
			assertTrue((b.Preceding(6) == 4), "s.preceding() 6");
			assertTrue((b.Preceding(7) == 4), "s.preceding() 7");
			assertTrue((b.Preceding(8) == 7), "s.preceding() 8");
			assertTrue((b.Preceding(9) == 8), "s.preceding() 9");
			try {
				assertTrue((b.Following(13) == 13), "s.following() 13");
				assertTrue(false, "no exception");
			}
			catch (Exception e) {
				assertTrue(true, "correct exception " + e);
			}
			b.SetText("one! 'two three?");
			//0 2 4 6
			assertTrue((b.Following(0) == 3), "s.following() 0!");
			assertTrue((b.Following(3) == 6), "s.following() 3?");

			b.SetText("  one two three");
			// 0 2 4 6 8 13
			assertTrue((b.Following(0) == 2), "spaces");

			// yes, yes, don't try this at home - a single quote is a real word
			b.SetText("don't   couldn't 'quote'");
			//               0 2 4 6 8 10121416 18       23
			assertTrue((b.Following(0) == 5), "s.following() 0'1");
			assertTrue((b.Following(8) == 16), "s.following() 8'1");
			assertTrue((b.Following(16) == 18), "s.following() 16'1");
			assertTrue((b.Following(18) == 23), "s.following() 18'1");

			//Previous test
			b.SetText("don't   couldn't ");
			//                0 2 4 6 8 10121416 18      22
			assertTrue((b.Preceding(5) == 0), "s.Preceding() 0'2");
			assertTrue((b.Preceding(16) == 8), "s.Preceding() 8'2");

			//Leading and trailing single quote tests, from old word-iterator tests
			b.SetText("sho'ufld");   // 0 2 4 6 8
			assertTrue((b.Preceding(4) == 0), "s.Preceding() 0'2");
			assertTrue((b.Following(4) == 8), "s.following() 4'2");
			assertTrue((!b.IsBoundary(4)), "s.IsBoundary 4'");

			b.SetText("'dogn't'"); // 0 1        67   9
			assertTrue((b.Following(0) == 1), "s.following() 0'3");
			assertTrue((b.Preceding(7) == 1), "s.Preceding() 7'3");
			assertTrue((b.Preceding(8) == 7), "s.Preceding() 8'3");
			assertTrue(b.IsBoundary(1), "s.IsBoundary 1'3");

			b.SetText("wordEnd. word");//0 2 4 6 7 9 11 3
			// A period ends "wordEnd" at 7, and the "word" after ". " starts at 9.
			assertTrue((b.Following(2) == 7), "s.following() 2." + b.Following(2));
			assertTrue((b.Preceding(10) == 9), "s.Preceding() 10." + b.Preceding(9));
			assertTrue(b.IsBoundary(7), "s.IsBoundary 7.");

			b.SetText("word-end. word");//0 2 4 6 7 9 11 3
			// The hyphenated "word-end" is one word from 0 to 8, and the hyphen at 4 is no
			// boundary.
			assertTrue((b.Following(0) == 8), "s.following() 0." + b.Following(8));
			assertTrue((b.Preceding(8) == 0), "s.Preceding() 8." + b.Preceding(8));
			assertTrue(b.IsBoundary(8), "s.IsBoundary 0.");
			assertTrue(!b.IsBoundary(4), "s.IsBoundary 4.");

			b.SetText("word-d word");//0 2 4 6 7 9 11 3
			// "word-d" also stays one word, ending at 6.
			assertTrue((b.Following(0) == 6), "s.following() 0." + b.Following(6));
			assertTrue((b.Preceding(5) == 0), "s.Preceding() 5." + b.Preceding(5));
		}

		/// <summary>
		/// Sets French parsing; the cases match the default ones except those with apostrophes,
		/// where the expected boundaries split the word at the apostrophe.
		/// </summary>
		private void testSimpleTextBoundaryFrench() {
			Console.WriteLine("Testing SimpleTextBoundary French:");
			SimpleTextBoundary b = new SimpleTextBoundary();
			b.LanguageParsing = SimpleTextBoundary.FRENCH;

			b.SetText("one two three");
			//0 2 4 6 8 13
			//Test forward processing
			assertTrue((b.Following(0) == 3), "s.following() 0 " + b.Following(0));
			assertTrue(b.IsBoundary(b.Following(0)), "IsBoundary");
			assertTrue((b.Following(3) == 4), "s.following() 3");
			assertTrue(b.IsBoundary(b.Following(3)), "IsBoundary");
			assertTrue((b.Following(4) == 7), "s.following() 4");
			assertTrue(b.IsBoundary(b.Following(4)), "IsBoundary");
			assertTrue((b.Following(7) == 8), "s.following() 7");
			assertTrue(b.IsBoundary(b.Following(7)), "IsBoundary");
			assertTrue((b.Following(8) == 13), "s.following() 8");

			//test prevoius
			assertTrue((b.Preceding(0) == -1), "s.preceding() 0");
			assertTrue((b.Preceding(1) == 0), "s.preceding() 1");
			assertTrue((b.Preceding(6) == 4), "s.preceding() 6");
			assertTrue((b.Preceding(7) == 4), "s.preceding() 7");
			assertTrue((b.Preceding(8) == 7), "s.preceding() 8");
			assertTrue((b.Preceding(9) == 8), "s.preceding() 9");
			try {
				assertTrue((b.Following(13) == 13), "s.following() 13");
				assertTrue(false, "no exception");
			}
			catch (Exception e) {
				assertTrue(true, "correct exception " + e);
			}
			b.SetText("one! 'two three?");
			//0 2 4 6
			assertTrue((b.Following(0) == 3), "s.following() 0!");
			assertTrue((b.Following(3) == 6), "s.following() 3?");

			b.SetText("  one two three");
			// 0 2 4 6 8 13
			assertTrue((b.Following(0) == 2), "spaces");

			// yes, yes, don't try this at home - a single quote is a real word
			b.SetText("don't   couldn't 'quote'");
			//               0 2 4 6 8 10121416 18       23
			assertTrue((b.Following(0) == 3), "s.following() 0'1");  //french
			assertTrue((b.Following(8) == 14), "s.following() 8'1");
			assertTrue((b.Following(16) == 18), "s.following() 16'1");
			assertTrue((b.Following(18) == 23), "s.following() 18'1");

			//Previous test
			b.SetText("don't   couldn't ");
			//                0 2 4 6 8 10121416 18      22
			assertTrue((b.Preceding(5) == 4), "s.Preceding() 5'2");  //french
			// The "t" after each apostrophe starts its own word: Preceding(5) is 4 and
			// Preceding(16) is 15, while from 14 the previous boundary is the start of "couldn" at
			// 8.
			assertTrue((b.Preceding(16) == 15), "s.Preceding() 16'2");
			assertTrue((b.Preceding(14) == 8), "s.Preceding() 14'2");

			//Leading and trailing single quote tests, from old word-iterator tests
			b.SetText("sho'ufld");   // 0 2 4 6 8
			// "sho'ufld" splits into "sho", ending at 3, and "ufld", starting at 4, so 4 is now a
			// boundary.
			assertTrue((b.Preceding(4) == 3), "s.Preceding() 0'2");  //french
			assertTrue((b.Following(4) == 8), "s.following() 4'2");
			assertTrue((b.Following(0) == 3), "s.following() 0'2");
			assertTrue((b.IsBoundary(4)), "s.IsBoundary 4'");

			b.SetText("'dogn't'"); // 0 1        67   9
			assertTrue((b.Following(0) == 1), "s.following() 0'3");
			// Inside "'dogn't'" the "t" at 6 starts a word, so Preceding(7) is 6 instead of 1.
			assertTrue((b.Preceding(7) == 6), "s.Preceding() 7'3");
			assertTrue((b.Preceding(8) == 7), "s.Preceding() 8'3");
			assertTrue((b.Following(0) == 1), "s.following() 0");  // french
			assertTrue(b.IsBoundary(1), "s.IsBoundary 1'3");

			// The period and hyphen cases expect the same results as in default mode.
			b.SetText("wordEnd. word");//0 2 4 6 7 9 11 3
			assertTrue((b.Following(2) == 7), "s.following() 2." + b.Following(2));
			assertTrue((b.Preceding(10) == 9), "s.Preceding() 10." + b.Preceding(9));
			assertTrue(b.IsBoundary(7), "s.IsBoundary 7.");

			b.SetText("word-end. word");//0 2 4 6 7 9 11 3
			assertTrue((b.Following(0) == 8), "s.following() 0." + b.Following(8));
			assertTrue((b.Preceding(8) == 0), "s.Preceding() 8." + b.Preceding(8));
			assertTrue(b.IsBoundary(8), "s.IsBoundary 0.");
			assertTrue(!b.IsBoundary(4), "s.IsBoundary 4.");

			b.SetText("word-d word");//0 2 4 6 7 9 11 3
			assertTrue((b.Following(0) == 6), "s.following() 0." + b.Following(6));
			assertTrue((b.Preceding(5) == 0), "s.Preceding() 5." + b.Preceding(5));
		}
	}


}
