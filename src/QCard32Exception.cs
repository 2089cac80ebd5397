/*
 * Exception the card pool throws when the library fails to load or a second pool is constructed.
 */
using System;

namespace AltaNor
{
    public class QCard32Exception : System.ApplicationException
    {
        public QCard32Exception() { }
        public QCard32Exception(string message) : 
            base (message) {}
        public QCard32Exception(string message, System.Exception inner) : 
            base(message, inner) {}
    }
}
