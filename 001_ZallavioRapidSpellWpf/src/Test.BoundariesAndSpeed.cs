/*
 * Exercises the library's word-boundary finders and its spell checker through hand-checked offsets
 * and timing runs, all reported through the partial Test class's assertTrue helper. Each boundary
 * test builds one boundary object, then calls SetText again and again and probes Following,
 * Preceding and IsBoundary at character offsets. Settings such as SeparateHyphenWords, IgnoreXML
 * and V2Parser therefore stay in force across later SetText calls until they are changed. The
 * speed test times Check and LookUp on RapidSpellChecker instances with DateTime.Now and compares
 * a derived rate with a floor of 3000. Apart from assertTrue, each method works only on its own
 * locals.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Controls;
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;
namespace Zallavio.RapidSpell.Wpf
{
	public partial class Test
	{
		/// <summary>
		/// Checks SimpleTextBoundary, where Following returns the next word start or word end after
		/// a position and Preceding returns the previous one, so in "one two three" the boundaries
		/// alternate 3, 4, 7, 8, 13. Apostrophes inside words, leading and trailing quotes,
		/// sentence punctuation and, with SeparateHyphenWords set, hyphens are each covered.
		/// </summary>
		private void testSimpleTextBoundaryWithSeparateHyphenWords()
		{
			Console.WriteLine("Testing SimpleTextBoundary With Separate Hyphen Words:");
			SimpleTextBoundary s = new SimpleTextBoundary();
			s.SeparateHyphenWords = true;
	
			s.SetText("one two three");	
			assertTrue(s.Following(0) == 3,"s.following() 0 " + s.Following(0));
			assertTrue(s.IsBoundary(s.Following(0)),"IsBoundary");
			assertTrue(s.Following(3) == 4,"s.following() 3");	
			assertTrue(s.IsBoundary(s.Following(3)),"IsBoundary");
			assertTrue(s.Following(4) == 7,"s.following() 4");	
			assertTrue(s.IsBoundary(s.Following(4)),"IsBoundary");
			assertTrue(s.Following(7) == 8,"s.following() 7");	
			assertTrue(s.IsBoundary(s.Following(7)),"IsBoundary");
			assertTrue(s.Following(8) == 13,"s.following() 8");	

			// Nothing lies before offset 0, so Preceding returns -1. From 6 or 7, inside or at the
			// end of "two", the previous boundary is that word's start at 4.
			assertTrue(s.Preceding(0) == -1,"s.preceding() 0");	
			assertTrue(s.Preceding(1) == 0,"s.preceding() 1");	
			assertTrue(s.Preceding(6) == 4,"s.preceding() 6");	
			assertTrue(s.Preceding(7) == 4,"s.preceding() 7");	
			assertTrue(s.Preceding(8) == 7,"s.preceding() 8");	
			assertTrue(s.Preceding(9) == 8,"s.preceding() 9");	

			// Offset 13 is the end of the 13-character text, where no later boundary exists, and
			// the test expects Following to throw rather than return a value.
			try
			{
				assertTrue(s.Following(13) == 13,"s.following() 13");	
				assertTrue(false,"no exception");
			}
			catch (Exception e)
			{
				assertTrue(true,"correct exception " + e);
			}


			s.SetText("one! 'two three?");	
			// Leading quotes and trailing "!" are not word characters: from 3, past "!" at 3, the
			// space at 4 and the quote at 5, the next boundary is "t" at 6.
			assertTrue(s.Following(0) == 3,"s.following() 0!");	
			assertTrue(s.Following(3) == 6,"s.following() 3?");	
			
			s.SetText("  one two three");	
			// Leading spaces are skipped, so the first boundary from 0 is the start of "one" at 2.
			assertTrue(s.Following(0) == 2,"spaces");	
                        
			s.SetText("don't   couldn't 'quote'");	
			// An apostrophe between letters stays inside the word, so "don't" runs 0 to 5. From 8,
			// "couldn't" ends at 16, and the opening quote at 17 is passed, so "quote" starts at
			// 18 and ends at 23, before the closing quote.
			assertTrue(s.Following(0) == 5,"s.following() 0'1");	
			assertTrue(s.Following(8) == 16,"s.following() 8'1");	
			assertTrue(s.Following(16) == 18,"s.following() 16'1");	
			assertTrue(s.Following(18) == 23,"s.following() 18'1");	

			s.SetText("don't   couldn't ");	
	               
			// From 5 and from 16, Preceding goes back to the starts of "don't" at 0 and "couldn't"
			// at 8.
			assertTrue(s.Preceding(5) == 0,"s.Preceding() 0'2");	
			assertTrue(s.Preceding(16) == 8,"s.Preceding() 8'2");	
			
			
			// In "sho'ufld", offset 4 sits just after the inner apostrophe, so it is no boundary
			// and the whole string from 0 to 8 is one word.
			s.SetText("sho'ufld");	
					       
			assertTrue(s.Preceding(4) == 0,"s.Preceding() 0'2");	
			assertTrue(s.Following(4) == 8,"s.following() 4'2");	
			assertTrue(!s.IsBoundary(4),"s.IsBoundary 4'");	
	              
			// In "'dogn't'" the outer quotes fall outside the word, which runs from 1 to 7, so
			// Preceding(8) lands on the end at 7 and Preceding(7) on the start at 1.
			s.SetText("'dogn't'");	
			assertTrue(s.Following(0) == 1,"s.following() 0'3");	
			assertTrue(s.Preceding(7) == 1,"s.Preceding() 7'3");	
			assertTrue(s.Preceding(8) == 7,"s.Preceding() 8'3");	
			assertTrue(s.IsBoundary(1),"s.IsBoundary 1'3");	
		
		// The full stop ends the word: "wordEnd" runs 0 to 7, and "word" starts at 9, after the
		// space at 8.
		s.SetText("wordEnd. word");
		assertTrue(s.Following(2) == 7,"s.following() 2." + s.Following(2));	
		assertTrue(s.Preceding(10) == 9,"s.Preceding() 10." + s.Preceding(9));	
		assertTrue(s.IsBoundary(7),"s.IsBoundary 7.");	

			// With SeparateHyphenWords on, "word-end" splits at the hyphen: "word" is 0 to 4,
			// "end" is 5 to 8, and the full stop at 8 ends the second part.
			s.SetText("word-end. word");
			assertTrue(s.Following(0) == 4,"word-end. word s.following() 0." + s.Following(8));	
			assertTrue(s.Preceding(8) == 5,"word-end. word s.Preceding() 8." + s.Preceding(8));	
			assertTrue(s.Preceding(5) == 4,"word-end. word s.Preceding() 5." + s.Preceding(5));	
			assertTrue(s.IsBoundary(8),"s.IsBoundary 0.");	
		assertTrue(s.IsBoundary(4),"s.IsBoundary 4.");	
		}

		/// <summary>
		/// Checks AdvancedTextBoundary with IgnoreXML, where tags, comments and HTML entities are
		/// passed over rather than treated as words, first with the default parser and then with
		/// V2Parser switched on and off between groups. In "one two &lt;three&gt; four ..." the tag
		/// spans 8 to 14, so Following(7) jumps straight to "four" at 16.
		/// </summary>
		private void testSimpleTextBoundaryWithIgnoreXML()
		{
			Console.WriteLine("Testing AdvancedTextBoundary With IgnoreXML:");
			AdvancedTextBoundary s = new AdvancedTextBoundary();
			s.IgnoreXML = true;

			s.SetText("one two <three> four <five>six seven");	
			assertTrue(s.Following(0) == 3,"s.following() 0 " + s.Following(0));
			assertTrue(s.IsBoundary(s.Following(0)),"IsBoundary");
			assertTrue(s.Following(3) == 4,"s.following() 3");	
			assertTrue(s.IsBoundary(s.Following(3)),"IsBoundary");
			assertTrue(s.Following(4) == 7,"s.following() 4 " + s.Following(4));	
			assertTrue(s.IsBoundary(s.Following(4)),"IsBoundary");
			assertTrue(s.Following(7) == 16,"s.following() 7 " + s.Following(7));	
			assertTrue(s.IsBoundary(s.Following(7)),"IsBoundary");
			// From the tag "<five>" at 21, the next boundary is "six" at 27, directly after the
			// closing ">".
			assertTrue(s.Following(21) == 27,"s.following() 21 " + s.Following(21));

			// hurtGood becomes true only when Following at the text's end (36) throws, and the
			// assert afterwards expects it to be true.
			bool hurtGood = false;
            try
            {
                assertTrue(s.Following(36) == 36, "s.following() 36 " + s.Following(36));
            }
            catch (Exception)
            {
                hurtGood = true;
            }
            assertTrue(hurtGood,"exception didnt occurr");



			// V2Parser is switched on here and the IgnoreXML setting is kept. The added "<blah >"
			// has a space before ">", and from its "<" at 37 the next boundary is "eight" at 44,
			// past the whole tag.
			s.IgnoreXML = true;
			s.V2Parser = true;
	
			s.SetText("one two <three> four <five>six seven <blah >eight");	
			assertTrue(s.Following(0) == 3,"V2Parser s.following() 0 " + s.Following(0));
			assertTrue(s.IsBoundary(s.Following(0)),"IsBoundary");
			assertTrue(s.Following(3) == 4,"V2Parser s.following() 3");	
			assertTrue(s.IsBoundary(s.Following(3)),"IsBoundary");
			assertTrue(s.Following(4) == 7,"V2Parser s.following() 4 " + s.Following(4));	
			assertTrue(s.IsBoundary(s.Following(4)),"IsBoundary");
			assertTrue(s.Following(7) == 16,"V2Parser s.following() 7 " + s.Following(7));	
			assertTrue(s.IsBoundary(s.Following(7)),"IsBoundary");
			assertTrue(s.Following(21) == 27,"V2Parser s.following() 21 " + s.Following(21));	
			assertTrue(s.Following(37) == 44,"V2Parser s.following() 37 " + s.Following(37));	

			s.V2Parser = false;
			// With V2Parser off again, a tag between letters splits some words but not others.
			// "w<three>oo" gives a word end at 9 and "five<six>seven" one at 28, yet
			// "eleven<b>twelve" stays one token from 60 to 75 and "word<b>word" one from 88, as
			// the Preceding checks show.
			s.SetText("one two w<three>oo four five<six>seven<eight>nine ten<font> eleven<b>twelve <ijiji>text word<b>word");
		
			assertTrue(s.Following(8) == 9,"s.following() 8 " + s.Following(8));
			assertTrue(s.Following(24) == 28,"s.following() 24 " + s.Following(24));	
			assertTrue(s.Following(50) == 53,"s.following() 50 " + s.Following(50));
			assertTrue(s.Following(60) == 75,"s.following() 60 " + s.Following(60));
			assertTrue(s.Preceding(86) == 83,"s.Preceding() 86 " +  s.Preceding(86));
			// Offset 80 lies inside "<ijiji>", and the previous boundary is the end of "twelve" at
			// 75, so a position inside a tag resolves to text outside it.
			assertTrue(s.Preceding(80) == 75,"s.Preceding() 80 " +  s.Preceding(80));
			assertTrue(s.Preceding(71) == 60,"s.Preceding() 71 " +  s.Preceding(71));
			assertTrue(s.Preceding(74) == 60,"s.Preceding() 74 " +  s.Preceding(74));
			assertTrue(s.Preceding(97) == 88,"s.Preceding() 97 " +  s.Preceding(97));

			// HTML entities: "&nbsp;" acts as white space between words, while "&amp;" inside
			// "AT&amp;T" keeps the token whole (25 to 33).
			s.SetText("one two &nbsp; sep &amp; AT&amp;T ending &nbsp;");
			assertTrue(s.Following(8) == 15,"s.following() 8 " + s.Following(8));
			assertTrue(s.Following(4) == 7,"s.following() 4 " + s.Following(4));
			assertTrue(s.Following(15) == 18,"s.following() 15 " + s.Following(15));	
			// A standalone "&amp;" spanning 19 to 23 is not a word either: from 19 the next
			// boundary is "AT&amp;T" at 25. From the trailing "&nbsp;" at 41 the result is the
			// text length, 47.
			assertTrue(s.Following(19) == 25,"s.following() 19 " + s.Following(19));	
			assertTrue(s.Following(25) == 33,"s.following() 25 " + s.Following(25));	
			assertTrue(s.Following(34) == 40,"s.following() 34 " + s.Following(34));	
			assertTrue(s.Following(41) == 47,"s.following() 41 " + s.Following(41));	



			// A closing tag attached to a word ends it: "two" ends at 7, where "</font>" begins,
			// and "three" ends at 20.
			s.SetText("one two</font> three</font>");
			assertTrue(s.Following(4) == 7,"s.following()c 4 " + s.Following(4));
			assertTrue(s.Following(15) == 20,"s.following()c 15 " + s.Following(15));

			// Tags here behave as nested, with the outer tag ending only at the ">" that balances
			// its "<". From 20, the "<gr>" inside "</fon...>" is passed, so "dd" starts at 36;
			// from 39, two inner "<bbbb>" tags are passed to 66; from 75, three levels are passed
			// to "yy" at 94; and "<<<<>>>>" from 96 gives "tt" at 105.
			s.SetText("one two</font> three</fon<gr>gdfgt> dd <aaaaaa<bbbb>aaa<bbbb>aaa> aaaaa bbb<xxx<gggg<ffff>ff>>yy <<<<>>>>tt");
			assertTrue(s.Following(20) == 36,"s.following()c 20 " + s.Following(20));
			assertTrue(s.Following(39) == 66,"s.following()c 39 " + s.Following(39));
			assertTrue(s.Following(75) == 94,"s.following()c 75 " + s.Following(75));
			assertTrue(s.Following(96) == 105,"s.following()c 96 " + s.Following(96));

			// A lone "&" followed by a space is not read as an entity, even though a ";" appears
			// later, so from 8 the next boundary is "sand" at 10.
			s.SetText("illegal & sand      ;");
			assertTrue(s.Following(8) == 10,"s.following() 8 on illegal & " + s.Following(8));


			// From the outer "<" at 8, the nested "<tags>" and "<num1>" are passed and the outer
			// ">" at 28 closes the tag, so "here" starts at 30.
			s.SetText("test of <inner <tags> <num1>> here");
			assertTrue(s.Following(8) == 30,"s.following()d 8 " + s.Following(8));

			s.SetText("test of <inner <t<bla>gs> <num1>> here");
			assertTrue(s.Following(8) == 34,"s.following()e 8 " + s.Following(34));

			// In the "<!--...-->" form the comment closes at the ">" at 37, after the nested tags
			// inside it, and "here" starts at 39.
			s.SetText("test of <!--inner <t<bla>gs> <num1>--> here");
			assertTrue(s.Following(8) == 39,"s.following()f 8 " + s.Following(8));

			// Letter entities like "&eacute;" and "&ouml;" count as letters, so
			// "Wald&eacute;nstr&ouml;m's" is one word from 3 to 28, but "&nbsp;" in "i&nbsp;dfs"
			// splits it.
			s.SetText("hi Wald&eacute;nstr&ouml;m's i&nbsp;dfs");
			s.V2Parser = false;
			assertTrue(s.Following(3) == 28,"s.following() 3 on &eacute " + s.Following(3));
			Console.WriteLine("-----");
			// From "i" at 29, the word ends at 30, where "&nbsp;" begins, and "dfs" starts at 36
			// once the six-character entity is passed.
			assertTrue(s.Following(29) == 30,"s.following() 29 on &nbsp; " + s.Following(29));
			assertTrue(s.Following(30) == 36,"s.following() 30 on &nbsp; " + s.Following(30));
			s.SetText("Wald &nbsp;nstr");
			// Under V2Parser a space followed by "&nbsp;" is one gap: from 4 or 5 the next
			// boundary is past the entity (11), or 12 when another space follows.
			s.V2Parser = true;

				assertTrue(s.Following(5) == 11,"s.following() 6 on &nbsp; " + s.Following(6));
			s.SetText("Wald &nbsp;");

				assertTrue(s.Following(5) == 11,"s.following() 6b on &nbsp; " + s.Following(6));
			s.SetText("Wald &nbsp;");
				// From 0, "Wald" ends at 4 under V2Parser as well.
				assertTrue(s.Following(0) == 4,"s.following() 0 on &nbsp; " + s.Following(0));
			s.SetText("Wald &nbsp;");
				assertTrue(s.Following(4) == 11,"s.following() 4 on &nbsp; " + s.Following(4));
			s.SetText("Wald &nbsp; ggg");
				assertTrue(s.Following(4) == 12,"s.following() 4b on &nbsp; " + s.Following(4));
			// A text that opens with "&nbsp;" treats it as a gap. With a space after it the first
			// word starts at 7, without one at 6, and with a "<p>" tag in front the tag and the
			// entity are passed together to 9.
			s.SetText("&nbsp; ggg");
				assertTrue(s.Following(0) == 7,"s.following() 0b on &nbsp; " + s.Following(0));
			s.SetText("&nbsp;ggg");
				assertTrue(s.Following(0) == 6,"s.following() 0c on &nbsp; " + s.Following(0));
			s.SetText("<p>&nbsp;ggg</p>");
				assertTrue(s.Following(0) == 9,"s.following() 0d on &nbsp; " + s.Following(0));

			// Between letters "&nbsp;" still splits: "p" ends at 1, the entity spans 1 to 7, and
			// "bggg" starts at 7. Punctuation next to it joins the gap, as in "p,&nbsp;" giving 1
			// to 8.
			s.SetText("p&nbsp;bggg");
			assertTrue(s.Following(0) == 1,"s.following() 0c on &nbsp; " + s.Following(0));
			assertTrue(s.Following(1) == 7,"s.following() 1 on &nbsp; " + s.Following(1));

			s.SetText("p,&nbsp;bggg");
			assertTrue(s.Following(0) == 1,"s.following() 0d on &nbsp; " + s.Following(0));
			assertTrue(s.Following(1) == 8,"s.following() 1d on &nbsp; " + s.Following(1));
				assertTrue(s.Following(8) == 12,"s.following() 8d on &nbsp; " + s.Following(8));

			// A full stop after the entity is not joined to the gap: from 1 the next boundary is
			// 7, before the "." at 7, and "bggg" starts at 8 and ends at 12.
			s.SetText("p&nbsp;.bggg");
assertTrue(s.Following(0) == 1,"s.following() 0e on &nbsp; " + s.Following(0));
				assertTrue(s.Following(8) == 12,"s.following() 8e on &nbsp; " + s.Following(8));
			assertTrue(s.Following(1) == 7,"s.following() 1e on &nbsp; " + s.Following(1));

							// "&" followed by a space does not start an entity: from 1, the space
							// at 2 and the "." at 3 are passed, and "bggg" starts at 4.
							s.SetText("p& .bggg and no end to entity");
assertTrue(s.Following(1) == 4,"s.following() 0A on &nbsp; " + s.Following(1));


			// Unquoted tag attributes such as value=r and selected stay inside the tag. "<option
			// value=r selected>" ends at 48, "Sort" runs 49 to 53, and "relevance" runs 57 to 66,
			// where the next "<option" tag begins.
			s.SetText("<select name=as_scoring><option value=r selected>Sort by relevance<option value=n>Sort by date<option value=d>Sort by date with duplicates included</select>");
			assertTrue(s.Following(49) == 53,"s.following() X1 " + s.Following(49));
			assertTrue(s.Following(57) == 66,"s.following() X2 " + s.Following(57));

		}


		/// <summary>
		/// Opens a user dictionary from the relative name "userDict.txt", which resolves against
		/// the process's current directory. It loads the entries into a list that is not inspected
		/// further and expects AddWord to report true for "testWord".
		/// </summary>
		private void testUserDictionary()
		{
			Console.WriteLine("Testing UserDictionary:");
			UserDictionary u = new UserDictionary("userDict.txt");
			ArrayList list = new ArrayList();
			u.ReadAll(list);
			assertTrue(u.AddWord("testWord"),"user dict add word");
		}
		/// <summary>
		/// Times RapidSpellChecker in five runs: two file benchmarks, two runs on a generated text
		/// without and with IgnoreXML, and a LookUp comparison with CheckCompoundWords off and on.
		/// Each run calls Check("a") before starting the clock, which keeps the first call on a new
		/// checker out of the measured interval. Each Check rate is a fixed numerator divided by
		/// elapsed seconds and must exceed 3000.
		/// </summary>
		private void testCheckSpeed()
		{
            Console.Write("Testing Check Speed standard benchmark 1:");
			try
            {
                // Any exception in this block, including a file that cannot be opened, is printed,
                // and the method goes on to the next benchmark without an assertion.
                StreamReader reader = File.OpenText(
@"\\buildhost.example\c\dev\work\components\rapidspell\dotnet\DEV\versailles treaty 1-26.txt");
                string str = reader.ReadToEnd();
                reader.Close();
                RapidSpellChecker r1 = new RapidSpellChecker();
                r1.Check("a");
                DateTime s1 = DateTime.Now;
                
                r1.Check(str);
                DateTime e1 = DateTime.Now;
                TimeSpan ts1 = e1 - s1;
                // The printed rate divides 4167 by elapsed seconds: at 1000 ms it is 4167 and
                // passes, at 1500 ms it is 2778 and fails, so the call must finish within about
                // 1389 ms. If the interval is below the clock's resolution, TotalMilliseconds is 0
                // and the rate is positive infinity, which passes.
                Console.WriteLine(ts1.TotalMilliseconds + "ms => " + ((double)4167 / (ts1.TotalMilliseconds / (double)1000)) + "w/s");
                assertTrue((((double)4167 / (ts1.TotalMilliseconds / (double)1000)) > (double)3000), "too slow!"); 
            }
            catch (Exception e)
            {
                Console.WriteLine("\nError: \n" + e); 
            }
            // Collects garbage between the two file benchmarks, so objects left by the first run
            // are collected before the second one starts.
            GC.Collect();

            Console.Write("Testing Check Speed standard benchmark 2:");
            try
            {
                StreamReader reader = File.OpenText(
@"\\buildhost.example\c\dev\work\components\rapidspell\dotnet\DEV\versailles treaty 1-26x2.txt");
                string str = reader.ReadToEnd();
                reader.Close();
                RapidSpellChecker r1 = new RapidSpellChecker();
                r1.Check("a");
                DateTime s1 = DateTime.Now;

                r1.Check(str);
                DateTime e1 = DateTime.Now;
                TimeSpan ts1 = e1 - s1;
                // Same calculation with 8334 as the numerator, so at the same floor of 3000 the
                // call may take up to about 2778 ms.
                Console.WriteLine(ts1.TotalMilliseconds + "ms => " + ((double)8334 / (ts1.TotalMilliseconds / (double)1000)) + "w/s");
                assertTrue((((double)8334 / (ts1.TotalMilliseconds / (double)1000)) > (double)3000), "too slow!");
            }
            catch (Exception e)
            {
                Console.WriteLine("\nError: \n" + e);
            }

            Console.Write("Testing Check Speed:");
			try	
			{
				RapidSpellChecker r = new RapidSpellChecker();
                r.Check("a");
				// Builds the input by appending one long fixed block 100 times. The block mostly
				// repeats the same words and holds a few variants such as "t&eacute;sdxt" and
				// "zalword".
				string data = "";
				for (int i = 0; i < 100; i++)
                    data += "necessary! 1234 is some test t&eacute;sdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test t&eacute;sdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt zalword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten ahere! 1234 is some qtest t&eacute;sdxt alword then ten nine ten here! 1234 is some test t&eacute;sdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten ";

				DateTime s = DateTime.Now;
				data = r.Check(data);
				DateTime e = DateTime.Now;
				TimeSpan ts = e - s;
                // The rate is 90000 divided by elapsed seconds, so the floor of 3000 allows up to
                // 30 seconds for the call. Check's returned string replaces data but is not
                // checked.
                Console.WriteLine((90000 / (ts.TotalMilliseconds / (double)1000)) + "w/s");
                assertTrue(((90000 / (ts.TotalMilliseconds/(double)1000)) > 3000),"too slow!");
				
			}
			catch (ApplicationException e)
			{
				// Only ApplicationException is caught here, and it ends the whole process with
				// exit code 1 because the checker could not start.
				Console.WriteLine("\nError: Couldn't start RapidSpellChecker;\n" + e);
				Environment.Exit(1);
			}

			Console.Write("Testing Check Speed with IgnoreXML:");
			try	
			{
				RapidSpellChecker r = new RapidSpellChecker();
                // Same input and rate floor as the previous run, but IgnoreXML is set before the
                // warm-up call, so the timed Check runs with it on.
                r.IgnoreXML = true;
                r.Check("a");
				string data = "";
				for (int i = 0; i < 100; i++)
                    data += "necessary! 1234 is some test t&eacute;sdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test t&eacute;sdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt zalword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten ahere! 1234 is some qtest t&eacute;sdxt alword then ten nine ten here! 1234 is some test t&eacute;sdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten here! 1234 is some test tesdxt alword then ten nine ten ";

				DateTime s = DateTime.Now;
				data = r.Check(data);
				DateTime e = DateTime.Now;
				TimeSpan ts = e - s;
                Console.WriteLine((90000 / (ts.TotalMilliseconds / (double)1000)) + "w/s");
                assertTrue(((90000 / (ts.TotalMilliseconds / (double)1000)) > 3000), "too slow!");

            }
			catch (ApplicationException e)
			{
				Console.WriteLine("\nError: Couldn't start RapidSpellChecker;\n" + e);
				Environment.Exit(0);
			}


			Console.Write("Testing LookUp Speed With CheckCompoundWords ON:");
			try	
			{
				RapidSpellChecker r = new RapidSpellChecker();
				// The same checker times 10000 LookUp calls on one word with CheckCompoundWords
				// false and then 10000 with it true, so both loops share one warmed-up instance.
				r.CheckCompoundWords = false;
                r.Check("a");
                DateTime s1 = DateTime.Now;
                for (int i = 0; i < 10000; i++)
                    r.LookUp("zzzzzzzz");
                DateTime e1 = DateTime.Now;
                TimeSpan ts1 = e1 - s1;


                r.CheckCompoundWords = true;
                DateTime s2 = DateTime.Now;
                for (int i = 0; i < 10000; i++)
                    r.LookUp("zzzzzzzz");
                DateTime e2 = DateTime.Now;
                TimeSpan ts2 = e2 - s2;


                // The slowdown is measured against the second time: with 200 ms off and 500 ms on
                // it prints (500 - 200) / 500 * 100 = 60. A negative figure means the second loop
                // was faster, and no assertion follows.
                Console.WriteLine(((ts2.TotalMilliseconds - ts1.TotalMilliseconds) / ts2.TotalMilliseconds) * 100 + "% slower");
			}
			catch (ApplicationException e)
			{
				Console.WriteLine("\nError: Couldn't start RapidSpellChecker;\n" + e);
				Environment.Exit(0);
			}
		}
		/// <summary>
		/// Checks IsBoundaryRight against word ends and IsBoundaryLeft against word starts in "onf
		/// two three hhhh ", where the ends are 3, 7, 13 and 18 and the starts are 0, 4 and 8.
		/// </summary>
		private void testBench()
		{
			Console.WriteLine("Test bench");
			SimpleTextBoundary s = new SimpleTextBoundary();
			s.SetText("onf two three hhhh ");
			assertTrue(s.IsBoundaryRight(3),"Failed boundary right1");
			assertTrue(s.IsBoundaryRight(7),"Failed boundary right2");
			assertTrue(s.IsBoundaryRight(13),"Failed boundary right3");
			assertTrue(s.IsBoundaryRight(18),"Failed boundary right3");
			assertTrue(s.IsBoundaryLeft(0),"Failed boundary Left1");
			assertTrue(s.IsBoundaryLeft(4),"Failed boundary Left2");
			assertTrue(s.IsBoundaryLeft(8),"Failed boundary Left3");
			// Offset 7 ends "two" but starts nothing, and 6 is inside it, so IsBoundaryLeft is
			// false for both.
			assertTrue(!s.IsBoundaryLeft(7),"Failed boundary Left4");
			assertTrue(!s.IsBoundaryLeft(6),"Failed boundary Left5");
		}
	}
}
