using System;

/// <summary>
/// Names the schema (icon) file that belongs to an enum member.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class EnumSchemaFileAttribute : Attribute
{
    public EnumSchemaFileAttribute(string fileName)
    {
        FileName = fileName;
    }

    public string FileName { get; private set; }
}
