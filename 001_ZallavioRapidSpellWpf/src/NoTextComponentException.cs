/*
 * An exception type with no extra data, only an optional message.
 */
using System;

namespace Zallavio.RapidSpell.Wpf
{
    public class NoTextComponentException : Exception
    {
        public NoTextComponentException() : base() { }

        public NoTextComponentException(string mesg) : base(mesg) { }
    }
}
