/*
 * Writes messages to debug listeners; it does nothing when built without DEBUG.
 */
using System.Diagnostics;

namespace Mobile.Shared
{
    public static class DebugLogger
    {
        public static void Log(string message)
        {
            Debug.WriteLine(message);
        }
    }
}
