using ElraRo.Base;

namespace ElraRo.Settings
{
    /// <summary>
    /// One exclusion entry: a registry key/value rule (built-in lists and the user's registry
    /// exclusions) or an excluded scan result. Saved as XML in the exclusions file.
    /// </summary>
    public class ExclusionItem
    {
        public cRegMainLight.ROOT_KEY RegHive { get; set; }

        public string RegKey { get; set; }

        public string ValueName { get; set; }

        public string ValueData { get; set; }

        public eExclusionType ExclusionType { get; set; }

        public eSubTypes Category { get; set; }

        public bool Exclude { get; set; }

        /// <summary>
        /// The identity that TryAddExclusion dedupes on.
        /// </summary>
        public string extension { get; set; }

        public bool isManual { get; set; }
    }

    public enum ExclusionResult
    {
        Failed,
        Added,
        AlreadyExists
    }
}
