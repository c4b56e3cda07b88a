/*
 * Exercises the spell-check engine from outside. Most tests build a fresh checker, feed it text
 * with Check, and pull flagged words with NextBadWord until it returns null, then assert on the
 * words, their offsets and their reason codes. Offsets are character indexes with an exclusive
 * end, so "recieve" starting at index 6 is reported as 6-13. Later tests drive the word-boundary
 * classes directly, and the file-backed tests delete their temporary files in finally blocks.
 */
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;
using Zallavio.RapidSpell;
using Zallavio.RapidSpell.Wpf.FrameWorkSpecific;

namespace SpellChecker.Tests
{
    public class EngineTests
    {
        /// <summary>
        /// Drains every flagged word from one Check into strings of the form word@start-end:reason,
        /// so one array comparison pins the words, their spans and their reasons together.
        /// </summary>
        private static ArrayList BadWords(RapidSpellChecker checker, string text)
        {
            ArrayList found = new ArrayList();
            checker.Check(text);
            BadWord bw;
            while ((bw = checker.NextBadWord()) != null)
                found.Add(bw.Word + "@" + bw.StartPosition + "-" + bw.EndPosition + ":" + bw.Reason);
            return found;
        }

        [Fact]
        public void CheckFindsExactlyTheMisspellings()
        {
            RapidSpellChecker checker = new RapidSpellChecker();
            // Plain misspellings carry reason 0. "tomorow" starts at 25 and ends at 32, before the
            // comma. "can't" is not flagged.
            Assert.Equal(new[] { "recieve@6-13:0", "tomorow@25-32:0" },
                BadWords(checker, "I can recieve the letter tomorow, can't I?").ToArray());
            // Empty text yields no bad words at all.
            Assert.Empty(BadWords(checker, ""));
        }

        [Fact]
        public void SuggestionsHoldTheIntendedWordByBothMethods()
        {
            RapidSpellChecker checker = new RapidSpellChecker();
            // With the default hashing method the intended word comes first. For a capitalised
            // input, the capitalised form is only required to be among the first three
            // suggestions.
            Assert.Equal("necessary", checker.FindSuggestions("nesessary")[0]);
            Assert.Contains("Receive", checker.FindSuggestions("Recieve").GetRange(0, 3).ToArray());
            checker.SetSuggestionsMethod(RapidSpellChecker.PHONETIC_SUGGESTIONS);
            Assert.Contains("necessary", checker.FindSuggestions("nesessary").GetRange(0, 3).ToArray());
            checker.SetSuggestionsMethod(RapidSpellChecker.HASHING_SUGGESTIONS);
            // Split-word suggestions put a space into the run-together input, and "the cat" ranks
            // first.
            checker.SuggestSplitWords = true;
            Assert.Equal("the cat", checker.FindSuggestions("thecat")[0]);
        }

        [Fact]
        public void AddWordWritesTheUserDictionaryAndIgnoreAllLastsTheText()
        {
            string path = Path.GetTempFileName();
            try
            {
                RapidSpellChecker checker = new RapidSpellChecker();
                checker.SetUserDictionary(new UserDictionary(path));
                checker.Check("Zorblax meets Quuxly and Quuxly.");
                Assert.Equal("Zorblax", checker.NextBadWord().Word);
                // AddWord returns true and writes the word as its own line in the user dictionary
                // file, after which LookUp accepts it.
                Assert.True(checker.AddWord("Zorblax"));
                Assert.Contains("Zorblax", File.ReadAllLines(path));
                Assert.True(checker.LookUp("Zorblax"));

                // The scan resumes after the added word; "meets" is accepted and "Quuxly" at 14
                // comes next.
                Assert.Equal("Quuxly", checker.NextBadWord().Word);
                // The state point is taken while "Quuxly" at 14 is the current bad word. IgnoreAll
                // then also hides the later "Quuxly" at 25, so nothing is left.
                RapidSpellChecker.State beforeIgnore = checker.GetUndoableStatePoint();
                checker.IgnoreAll("Quuxly");
                Assert.Null(checker.NextBadWord());

                // Reverting drops the ignore-all and rewinds the scan, so the same occurrence at
                // 14 is reported again.
                checker.RevertToUndoableStatePoint(beforeIgnore);
                BadWord again = checker.NextBadWord();
                Assert.Equal("Quuxly", again.Word);
                Assert.Equal(14, again.StartPosition);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ChangeBadWordReplacesTheWordAndMovesLaterOffsets()
        {
            RapidSpellChecker checker = new RapidSpellChecker();
            checker.Check("A speling misstake here.");
            Assert.Equal("speling", checker.NextBadWord().Word);
            // "speling" (2-9) becomes "spelling", one character longer, so "misstake" moves from
            // 10 to 11.
            checker.ChangeBadWord("spelling");
            Assert.Equal("A spelling misstake here.", checker.Text);
            BadWord next = checker.NextBadWord();
            Assert.Equal("misstake", next.Word);
            Assert.Equal(11, next.StartPosition);
            // After NextBadWord has returned null there is no current bad word, and ChangeBadWord
            // throws instead of editing the text.
            Assert.Throws<Zallavio.RapidSpell.Wpf.NoCurrentBadWordException>(() => { checker.NextBadWord(); checker.ChangeBadWord("x"); });
        }

        [Fact]
        public void ChangeLeavesThePresentersBadWordAndItsUndoBringsTheWordBack()
        {
            // The calls and their order are RapidSpellGUIPresenter's: ChangeWord, Change All, Undo.
            RapidSpellChecker checker = new RapidSpellChecker();
            checker.Check("I recieve it and recieve more.");
            BadWord held = checker.NextBadWord();
            checker.ChangeBadWord("receive");
            // The change edits the checker's text but not the BadWord object already handed out,
            // so the presenter can still read the old word.
            Assert.Equal("recieve", held.Word);
            Assert.Equal("I receive it and recieve more.", checker.Text);
            RapidSpellChecker.State afterChange = checker.GetUndoableStatePoint();
            Assert.Equal("recieve", checker.NextBadWord().Word);

            // Undo as the presenter does it. Revert, write the old word back over the changed span
            // (2-9), then revert again. The text is restored by the second ChangeBadWord, not by
            // either revert, and the second revert makes the scan report the restored word at 2
            // again.
            checker.RevertToUndoableStatePoint(afterChange);
            checker.ChangeBadWord(new BadWord("receive", held.StartPosition, held.StartPosition + 7), held.Word);
            checker.RevertToUndoableStatePoint(afterChange);
            Assert.Equal("I recieve it and recieve more.", checker.Text);
            BadWord again = checker.NextBadWord();
            Assert.Equal("recieve", again.Word);
            Assert.Equal(2, again.StartPosition);

            checker.Check("On the the words");
            BadWord duplicate = checker.NextBadWord();
            // The checker acts on the fields of the BadWord it returned. Moving the start back
            // over the space at 6 and prefixing a space makes the empty replacement delete " the"
            // rather than leave a double space.
            duplicate.StartPosition -= 1;
            duplicate.Word = " " + duplicate.Word;
            checker.ChangeBadWord("");
            Assert.Equal("On the words", checker.Text);
        }

        [Fact]
        public void AWordIgnoredOnceMatchesOnlyThatOccurrenceFoundAgain()
        {
            // RapidSpellDialog's pre-check: the ignore-once list holds the bad words built by the
            // as-you-type agent and by the presenter (reason left out), the engine finds them anew.
            ArrayList ignoreOnce = new ArrayList { new BadWord("recieve", 2, 9), new BadWord("the", 39, 42) };
            RapidSpellChecker checker = new RapidSpellChecker();
            checker.SetOptionalContext("", null);
            // Equality ignores the reason: the first "recieve" (2-9) matches an entry built
            // without one. The second "recieve" at 17 matches nothing. The duplicate "the" at
            // 39-42 matches although it carries REASON_DUPLICATE.
            checker.Check("I recieve it and recieve more, and the the rest.", true);
            Assert.True(ignoreOnce.Contains(checker.NextBadWord()));
            Assert.False(ignoreOnce.Contains(checker.NextBadWord()));
            BadWord duplicate = checker.NextBadWord();
            Assert.Equal(BadWord.REASON_DUPLICATE, duplicate.Reason);
            Assert.True(ignoreOnce.Contains(duplicate));
        }

        [Fact]
        public void DuplicatesAndSentenceCapitalsHaveTheirReasons()
        {
            RapidSpellChecker checker = new RapidSpellChecker();
            // Only the second "the" in "the the" is a duplicate. "the. The" is not, because the
            // period separates them. "then" at 20 follows a sentence end in lower case.
            Assert.Equal(new[] { "the@11-14:" + BadWord.REASON_DUPLICATE, "then@20-24:" + BadWord.REASON_CAPITALIZATION },
                BadWords(checker, "We saw the the cat. then it ran, the. The end.").ToArray());
            // With false as the second argument, the start of the text is judged by the optional
            // context. "It rained. " ends a sentence, so "then" is flagged, while "and " does not
            // end one.
            checker.SetOptionalContext("It rained. ", null);
            checker.Check("then it ran", false);
            Assert.Equal(BadWord.REASON_CAPITALIZATION, checker.NextBadWord().Reason);
            checker.SetOptionalContext("and ", null);
            checker.Check("then it ran", false);
            Assert.Null(checker.NextBadWord());
            checker.SetOptionalContext("", null);
            // With an empty context, "cat" at the start of the next text is not flagged, although
            // the text checked before it ended with a period.
            checker.Check("A cat.", true);
            checker.Check("cat sat", false);
            Assert.Null(checker.NextBadWord());
            // Turning off both switches removes both kinds of report.
            checker.WarnDuplicates = false;
            checker.IgnoreIncorrectSentenceCapitalization = true;
            Assert.Empty(BadWords(checker, "We saw the the cat. then it ran."));
        }

        [Fact]
        public void BoundariesFollowHyphensApostrophesAndTags()
        {
            SimpleTextBoundary b = new SimpleTextBoundary();
            b.SetText("word-end. word");
            // By default the hyphen keeps "word-end" as one word running to 8, so 4 is no
            // boundary.
            Assert.Equal(8, b.Following(0));
            Assert.False(b.IsBoundary(4));
            b.SeparateHyphenWords = true;
            // Separating hyphen words ends the first word at 4, and the word before 8 starts at 5.
            Assert.Equal(4, b.Following(0));
            Assert.Equal(5, b.Preceding(8));

            // The as-you-type agent asks IsWord(0, 0) at the first word of a widened range.
            RapidSpellChecker checker = new RapidSpellChecker();
            checker.Check("Yes the the cat ", false);
            // Both ends of a range must fall on word boundaries: an empty range at 0 and the span
            // "the the" (4-11) pass, and 5-7 starts inside a word.
            Assert.True(checker.IsWord(0, 0));
            Assert.True(checker.IsWord(4, 11));
            Assert.False(checker.IsWord(5, 7));

            b = new SimpleTextBoundary();
            b.SetText("don't   couldn't 'quote'");
            // Apostrophes inside words are kept ("don't" is 0-5). The quoted word runs from 18 to
            // 23, with both quote marks outside it, and asking past the text length 24 throws.
            Assert.Equal(5, b.Following(0));
            Assert.Equal(18, b.Following(16));
            Assert.Equal(23, b.Following(18));
            Assert.Throws<System.ArgumentOutOfRangeException>(() => b.Following(24));
            b.LanguageParsing = SimpleTextBoundary.FRENCH;
            // French parsing splits at the apostrophe, so the first word ends at 3.
            Assert.Equal(3, b.Following(0));

            // With email handling on, a run holding an '@' is one word; a dot alone does not
            // join, and a dot ending the text is not read past.
            CustomWordIterator w = new CustomWordIterator(new SimpleTextBoundary(), true);
            w.SetText("see a.b then mail bob@x.org today.");
            Assert.Equal(27, w.Following(18));
            Assert.Equal(5, w.Preceding(6));
            Assert.Equal(33, w.Following(28));

            AdvancedTextBoundary a = new AdvancedTextBoundary();
            a.IgnoreXML = true;
            a.SetText("one two <three> four <five>six seven");
            // Tags are skipped as units: from 7 the next boundary is the start of "four" at 16,
            // and "<five>" ends where "six" begins at 27.
            Assert.Equal(16, a.Following(7));
            Assert.Equal(27, a.Following(21));
            a.SetText("hi Wald&eacute;nstr&ouml;m's i&nbsp;dfs");
            // Entities inside a word do not split it, so the whole word with its possessive runs
            // from 3 to 28. The entity after "i" is a segment of its own, 30-36.
            Assert.Equal(28, a.Following(3));
            Assert.Equal(36, a.Following(30));
        }

        [Fact]
        public void DictFilePathReplacesTheBuiltInList()
        {
            string path = Path.GetTempFileName();
            try
            {
                using (GZipStream zip = new GZipStream(File.Create(path), CompressionMode.Compress))
                {
                    // A gzip-compressed list of one word per line becomes the dictionary.
                    byte[] words = Encoding.UTF8.GetBytes("blorf\nglimmet\n");
                    zip.Write(words, 0, words.Length);
                }
                RapidSpellChecker checker = new RapidSpellChecker();
                checker.DictFilePath = path;
                Assert.True(checker.LookUp("glimmet"));
                Assert.False(checker.LookUp("house"));
                // Only "house" is flagged: the built-in list no longer applies, and "Blorf"
                // matches its lowercase entry.
                Assert.Equal(new[] { "house@6-11:0" }, BadWords(checker, "Blorf house glimmet").ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
