using System;

/// <summary>
/// Ties an enum member to a string: a table name, a file name or a text key. Read back through
/// EnumExtensions.GetCustomValue and EnumKeyResolver.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class ValueAttribute : Attribute
{
    public ValueAttribute(string value)
    {
        Value = value;
    }

    public string Value { get; private set; }
}
