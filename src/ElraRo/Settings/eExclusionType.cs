/*
 * Kinds of exclusion match, numbered from 1: exact or contains, on key, value name or value data.
 */
namespace ElraRo.Settings
{
    public enum eExclusionType
    {
        KeyExact = 1,
        KeyContains,
        ValueNameExact,
        ValueNameContains,
        ValueDataExact,
        ValueDataContains,
        OnlyValueDataExtact,
        OnlyValueDataContains,
    }
}
