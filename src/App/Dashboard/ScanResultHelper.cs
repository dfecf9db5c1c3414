namespace App.Dashboard
{
    using System.Collections.Generic;
    using System.Linq;
    using ElraRo.Base;

    public static class ScanResultHelper
    {
        /// <summary>
        /// The result a grouped row shows: the group's first.
        /// </summary>
        public static ScanResult GetGroupResult(List<ScanResult> results)
        {
            return results.First();
        }
    }
}
