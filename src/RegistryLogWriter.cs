using System;
using System.Diagnostics;
using System.IO;
using System.Text;

public sealed partial class RegistryLogWriter
{
    public void WriteLogLine(string line, string filePath, bool append)
    {
        FileStream stream = null;
        StreamWriter writer = null;
        try
        {
            // Only an exact empty string selects the default path; a null path is not replaced.
            if (filePath == "")
            {
                filePath = defaultLogPath;
            }

            if (!File.Exists(filePath))
            {
                stream = new FileStream(filePath, FileMode.CreateNew, FileAccess.Write);
                stream.Close();
            }

            // Writes UTF-16; with append false each call overwrites the file with just this line.
            writer = new StreamWriter(filePath, append, Encoding.Unicode);
            writer.WriteLine(line);
            writer.Close();
            writer.Dispose();
            Trace.WriteLine(line);
        }
        catch (Exception)
        {
        }
    }
}
