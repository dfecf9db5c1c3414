using System;

/// <summary>
/// Gives the text keys, table names and file names that enum members carry in their attributes.
/// </summary>
public static class EnumKeyResolver
{
    /// <summary>
    /// The member's [Value], through EnumExtensions.GetCustomValue for the value's own enum type;
    /// null when it has none.
    /// </summary>
    public static string GetKey(Enum value)
    {
        return CallEnumExtensions("GetCustomValue", value);
    }

    /// <summary>
    /// The member's [Description], through EnumExtensions.GetDescription; null when it has none.
    /// </summary>
    public static string GetDetailKey(Enum value)
    {
        return CallEnumExtensions("GetDescription", value);
    }

    /// <summary>
    /// The member's [ActionText]; null when it has none.
    /// </summary>
    public static string GetShortKey(Enum value)
    {
        ActionTextAttribute attribute = GetAttribute<ActionTextAttribute>(value);
        return attribute != null ? attribute.TextKey : null;
    }

    /// <summary>
    /// Calls one of EnumExtensions' generic lookups for the value's own enum type.
    /// </summary>
    private static string CallEnumExtensions(string lookup, Enum value)
    {
        return (string)typeof(EnumExtensions).GetMethod(lookup)
            .MakeGenericMethod(value.GetType()).Invoke(null, new object[] { value });
    }

    private static T GetAttribute<T>(Enum value) where T : Attribute
    {
        string name = Enum.GetName(value.GetType(), value);
        return name == null ? null : Attribute.GetCustomAttribute(value.GetType().GetField(name), typeof(T)) as T;
    }
}
