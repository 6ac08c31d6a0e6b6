/*
 * Defines a parameterless exception type that carries no message or data.
 */
using System;

namespace DVDPlayback
{
    public class BDAVNavDisableException : Exception
    {
        public BDAVNavDisableException()
            : base()
        {
        }
    }   
}
