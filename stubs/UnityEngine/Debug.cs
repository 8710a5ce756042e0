// Stand-in for the Unity engine: Debug log (stdout for logs, stderr for errors).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        /// <summary>An exception a script message threw: printed with its stack, the frame goes on.</summary>
        internal static void logException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }
}
