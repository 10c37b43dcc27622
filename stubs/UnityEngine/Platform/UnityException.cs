// Stand-in for Unity's UnityEngine.UnityException (not the engine): the exception type for
// engine errors, which game code also throws.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
