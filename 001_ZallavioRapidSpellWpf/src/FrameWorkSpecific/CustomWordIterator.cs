/*
 * Wraps a SimpleTextBoundary and passes every call on to it. The exception is Following and
 * Preceding: when email handling is on and the offset sits on a letter, they walk the wrapped
 * boundaries across '@' and '.' so that a whole email address becomes one span. SetText must be
 * called before those two, since they read the stored text and the wrapped iterator must hold the
 * same string. IsBoundary and Last only delegate and know nothing of email spans.
 */
using System;

namespace Zallavio.RapidSpell.Wpf.FrameWorkSpecific
{
    class CustomWordIterator : SimpleTextBoundary
    {
        private SimpleTextBoundary iterator;
        private string text;
        private bool treatEmailsAsWords;
        
        public CustomWordIterator(SimpleTextBoundary iterator)
        {
            Init(iterator, false);
        }
        public CustomWordIterator(SimpleTextBoundary iterator, bool treatEmailsAsWords)
        {
            Init(iterator, treatEmailsAsWords);
        }
        private void Init(SimpleTextBoundary iterator, bool treatEmailsAsWords)
        {
            this.iterator = iterator;
            this.treatEmailsAsWords = treatEmailsAsWords;
        }

        public void SetTreatEmailsAsWords(bool v) {
            treatEmailsAsWords = v;
        }

        public bool GetTreatEmailsAsWords() {
            return treatEmailsAsWords;
        }

        public override void SetText(string t)
        {
            text = t;
            iterator.SetText(t);
        }

        public override int Last()
        {
            return iterator.Last();
        }

        public override int Following(int offset)
        {
            // The letter test limits email handling to offsets on a letter; gaps, digits and the
            // text end follow the plain rules.
            if (treatEmailsAsWords && offset<text.Length && char.IsLetter(text[offset]))
            {
                return followingEmailSpaceBreak(offset);
            }
            else
            {
                return iterator.Following(offset);
            }
        }

        public int followingEmailSpaceBreak(int i) {
            int originalIndex = i;
            bool containsAtSymbol = false;
            while (
                    (i + 1 <= text.Length)
                        &&
                    (
                       (
                        (i + 1 < text.Length)
                        &&
                        (isEmailWhitespace(text[i]))
                        &&
                        (!isEmailWhitespace(text[i + 1]))
                       )
                       ||
                       !char.IsWhiteSpace(text[i])
                    )
               ) {
                if (text[i] == '@' && i + 1 < text.Length && !(char.IsWhiteSpace(text[i + 1])))
                    containsAtSymbol = true;
                i = iterator.Following(i);
            }

            // With no '@' the span is not treated as an address, so the plain next boundary from
            // the start is used.
            if (containsAtSymbol)
                return i;
            else
                return iterator.Following(originalIndex);
        }

        public int precedingEmailSpaceBreak(int i)
        {
            int originalIndex = i;
            bool containsAtSymbol = false;
            bool containsDotSymbol = false;
            while (i > 0 && i < text.Length - 1
                       && (
                               (
                                (!char.IsWhiteSpace(text[i + 1])
                                && isEmailWhitespace(text[i])
                                && !isEmailWhitespace(text[i - 1])
                                && !char.IsWhiteSpace(text[i - 1]))
                                || 
                                !char.IsWhiteSpace(text[i])
                                && (
                                    !char.IsWhiteSpace(text[i - 1])
                                    || isEmailWhitespace(text[i - 1])
                                   )
                               )
                           )
                       ) 
            {
                if (text[i] == '@' && !(char.IsWhiteSpace(text[i - 1])))
                    containsAtSymbol = true;
                if (text[i] == '.' && !(char.IsWhiteSpace(text[i - 1])) && !(char.IsWhiteSpace(text[i + 1])))
                    containsDotSymbol = true;
                i = iterator.Preceding(i);
            }

            // An '@' makes the whole span one word. If only a dot was crossed and the forward
            // email break of the stop position found an '@' (it differs from the plain break), the
            // span is measured again, backwards from that break.
            if (containsAtSymbol)
                return i;
            else if(containsDotSymbol && followingEmailSpaceBreak(i) != iterator.Following(i))
                return precedingEmailSpaceBreak(followingEmailSpaceBreak(i));
            else
                return iterator.Preceding(originalIndex);
        }

        private bool isEmailWhitespace(char c)
        {
            return c == '@' || c == '.';
        }

        public override int Preceding(int offset)
        {
            if (treatEmailsAsWords && offset<text.Length && char.IsLetter(text[offset]))
            {
                return precedingEmailSpaceBreak(offset);
            }
            else 
            {
                return iterator.Preceding(offset);
            }
        }

        public override bool IsBoundary(int offset)
        {
            return iterator.IsBoundary(offset);
        }

    }
}
