using System;
using System.Linq;

public static class StackTraceHelper
{
    /// <summary>
    /// Returns the exception message at index 0, followed by only those stack lines that contain
    /// the namespace of caller's type. For example, 5 lines of which 2 match give an array of length
    /// 3.
    /// </summary>
    public static string[] GetStackFrames(object caller, Exception ex)
    {
        string[] frames;
        int matchCount = 0;
        // StackTrace is null for an exception that was never thrown, and then Split throws.
        string stackTrace = ex.StackTrace;
        // Splits on all three line-ending styles so the frames come out the same whatever the
        // source, and blank lines are dropped.
        string[] lines = stackTrace.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string line in lines)
        {
            // A type in the global namespace has a null Namespace, which matches every line.
            if (line.Contains(caller.GetType().Namespace ?? string.Empty))
            {
                matchCount++;
            }
        }
        // The extra slot holds the message. The first pass sizes the array so the second pass
        // fills it exactly.
        frames = new string[matchCount + 1];
        frames[0] = ex.Message;
        int index = 0;
        foreach (string line in lines)
        {
            if (line.Contains(caller.GetType().Namespace ?? string.Empty))
            {
                // The pre-increment starts the frames at index 1, which leaves index 0 for the
                // message.
                frames[++index] = line;
            }
        }
        return frames;
    }
}
