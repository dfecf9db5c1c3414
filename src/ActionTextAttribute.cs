using System;

/// <summary>
/// The text key of the action button that belongs to an enum member.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class ActionTextAttribute : Attribute
{
    public ActionTextAttribute(string textKey)
    {
        TextKey = textKey;
    }

    public string TextKey { get; private set; }
}
