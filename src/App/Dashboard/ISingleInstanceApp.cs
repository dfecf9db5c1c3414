namespace App.Dashboard
{
    using System.Collections.Generic;

    /// <summary>
    /// An application that runs as a single instance: the first copy receives the command line of
    /// every later launch (see SingleInstance&lt;T&gt;).
    /// </summary>
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> external_cmd);
    }
}
