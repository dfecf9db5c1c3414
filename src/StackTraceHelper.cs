using System;
using System.Linq;

public static class StackTraceHelper
{
    /// <summary>
    /// Returns the exception message at index 0, followed by only those stack lines that contain
    /// the namespace of obj's type. For example, 5 lines of which 2 match give an array of length
    /// 3.
    /// </summary>
    public static string[] GetStackFrames(object obj, Exception ex)
    {
        string[] statreceArray;
        int iStackTrareList = 0;
        // StackTrace is null for an exception that was never thrown, and then Split throws.
        string strStackTraceArray = ex.StackTrace;
        // Splits on all three line-ending styles so the frames come out the same whatever the
        // source, and blank lines are dropped.
        string[] STreceList = strStackTraceArray.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string i in STreceList)
        {
            // A type in the global namespace has a null Namespace, which matches every line.
            if (i.Contains(obj.GetType().Namespace ?? string.Empty))
            {
                iStackTrareList++;
            }
        }
        // The extra slot holds the message. The first pass sizes the array so the second pass
        // fills it exactly.
        statreceArray = new string[iStackTrareList + 1];
        statreceArray[0] = ex.Message;
        int iIndex = 0;
        foreach (string i in STreceList)
        {
            if (i.Contains(obj.GetType().Namespace ?? string.Empty))
            {
                // The pre-increment starts the frames at index 1, which leaves index 0 for the
                // message.
                statreceArray[++iIndex] = i;
            }
        }
        return statreceArray;
    }
}
