/*
 * Application exception with no state of its own; the message constructor hands its text to the
 * base class.
 */
using System;


namespace Zallavio.RapidSpell.Wpf
{
    public class NoCurrentBadWordException : System.ApplicationException
    {
        public NoCurrentBadWordException()
        {
        }

        public NoCurrentBadWordException(string mesg): base(mesg)
        {
        }
    }
}
