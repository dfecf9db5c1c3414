namespace App.Dashboard
{
    using System.Collections.Generic;

    /// <summary>
    /// An application that runs as a single instance: the first copy receives the command line of
    /// every later launch (see ef&lt;T&gt;).
    /// </summary>
    public interface vq
    {
        bool __nf834f8da871f195ea673aeca(IList<string> external_cmd);
    }
}
