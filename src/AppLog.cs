/*
 * Formats each entry as one timestamped line and passes it to a RegistryLogWriter under a lock.
 * The many public names below only forward to a Write overload, so the line format lives in
 * Write(tag, message, ex) and the destination in WriteLogLine(text, path, append).
 */
using System;
using System.IO;

/// <summary>
/// The program's one logger, AppContext.Log (also AppLogger.Log); every method writes through Write,
/// which appends "time | tag | message | exception" lines to AppContext.LogFilePath() through
/// RegistryLogWriter.
/// </summary>
public sealed class AppLog
{
    private readonly RegistryLogWriter writer = new RegistryLogWriter();
    /// <summary>
    /// This lock object makes concurrent entries from this instance get written one at a time.
    /// </summary>
    private readonly object sync = new object();

    public void Write(string tag, string message, Exception ex)
    {
        // The exception text, stack trace included, has its line breaks turned into " / " so each
        // entry stays on one line. A null exception leaves the last column empty.
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} | {1} | {2} | {3}", DateTime.Now, tag, message,
            ex == null ? "" : ex.ToString().Replace(Environment.NewLine, " / "));
        WriteLogLine(line, "", true);
    }

    public void Write(string message)
    {
        Write("", message, null);
    }

    public void Write(string fmt, params object[] args)
    {
        Write("", Format(fmt, args), null);
    }

    public void Write(string tag, Exception ex)
    {
        // A null exception still gives a tagged entry, with empty message and exception columns.
        Write(tag, ex == null ? "" : ex.Message, ex);
    }

    /// <summary>
    /// This method and every method down to WriteLogLine(fmt, args) is another name for a Write
    /// overload with the same arguments.
    /// </summary>
    public void Log(string message)
    {
        Write(message);
    }

    public void Log(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void LogError(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void LogException(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void LogTheError(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void Error(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void WriteError(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void WriteLog(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void WriteEvent(string message)
    {
        Write(message);
    }

    public void WriteEvent(string fmt, params object[] args)
    {
        Write(fmt, args);
    }

    public void WriteEvent(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void WriteLogLine(string tag, Exception ex)
    {
        Write(tag, ex);
    }

    public void WriteLogLine(string fmt, params object[] args)
    {
        Write(fmt, args);
    }

    /// <summary>
    /// Writes one line to a file of the caller's choice ("" = the log file).
    /// </summary>
    public void WriteLogLine(string text, string path, bool append)
    {
        lock (sync)
        {
            try
            {
                // The target's folder is created first. A failure here is ignored, so the writer
                // still makes its attempt.
                Directory.CreateDirectory(Path.GetDirectoryName(path == "" ? AppContext.LogFilePath() : path));
            }
            catch (Exception)
            {
            }
            writer.WriteLogLine(text, path, append);
        }
    }

    private static string Format(string fmt, object[] args)
    {
        try
        {
            return args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
        }
        catch (FormatException)
        {
            // A pattern that does not match its arguments falls back to the raw text plus the
            // arguments. Write("{0} of {1}", 3) throws for the missing {1} and logs "{0} of {1}
            // 3".
            return fmt + " " + string.Join(" ", args);
        }
    }
}

public sealed partial class RegistryLogWriter
{
    private string defaultLogPath { get { return AppContext.LogFilePath(); } }
}
