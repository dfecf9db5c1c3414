/*
 * Adds flag arithmetic and attribute lookup to enum values. Each value is converted to a 64-bit
 * integer, the bits are worked on, and the result is converted back with Enum.ToObject. Every
 * public method runs CheckFlagsTypes, directly or through SetFlag. That check rejects non-enum
 * types, and for the flag methods also enums without [Flags], with ArgumentException, because the
 * struct constraint alone admits any value type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


public static partial class EnumExtensions
{
    private static void CheckFlagsTypes<T>(bool checkForFlag)
    {
        if (!typeof(T).IsEnum)
        {
            throw new ArgumentException(string.Format("Type '{0}' is not an enum", typeof(T).FullName));
        }
        if (checkForFlag && !Attribute.IsDefined(typeof(T), typeof(FlagsAttribute)))
        {
            throw new ArgumentException(string.Format("Type '{0}' doesn't have the 'Flags' attribute", typeof(T).FullName));
        }
    }

    public static bool HasAnyFlag<T>(this T value, T flag) where T : struct
    {
        CheckFlagsTypes<T>(true);

        // An enum backed by ulong with its top bit set cannot fit in a long, and Convert.ToInt64
        // throws OverflowException.
        long valueBits = Convert.ToInt64(value);
        long flagBits = Convert.ToInt64(flag);
        // Example: value 0b0110 and flag 0b0011 share bit 0b0010, so the result is true. A zero
        // flag always gives false.
        return (valueBits & flagBits) != 0;
    }

    public static bool HasAllFlags<T>(this T value, T flag) where T : struct
    {
        CheckFlagsTypes<T>(true);
        long valueBits = Convert.ToInt64(value);
        long flagBits = Convert.ToInt64(flag);
        // A zero flag always gives true here, since x & 0 == 0, which is why EnumerateFlags skips
        // zero members.
        return (valueBits & flagBits) == flagBits;
    }

    public static IEnumerable<T> GetFlags<T>(this T value) where T : struct
    {
        CheckFlagsTypes<T>(true);
        // GetFlags is not itself an iterator, so the type check runs at call time while the
        // members are produced lazily.
        return EnumerateFlags<T>(value);
    }

    public static T SetFlag<T>(this T value, T flags, bool on) where T : struct
    {
        CheckFlagsTypes<T>(true);

        long valueBits = Convert.ToInt64(value);
        long flagBits = Convert.ToInt64(flags);
        if (on)
        {
            valueBits |= flagBits;
        }
        else
        {
            // Example: value 0b0111 with flags 0b0101 gives 0b0111 & ~0b0101 = 0b0010.
            valueBits &= (~flagBits);
        }
        // Enum.ToObject accepts any bit pattern, so the result may be a combination that matches
        // no named member.
        return (T)Enum.ToObject(typeof(T), valueBits);
    }

    public static T AddFlag<T>(this T value, T flags) where T : struct
    {
        return value.SetFlag(flags, true);
    }

    public static T RemoveFlag<T>(this T value, T flags) where T : struct
    {
        return value.SetFlag(flags, false);
    }

    public static T CombineFlags<T>(this IEnumerable<T> flags) where T : struct
    {
        CheckFlagsTypes<T>(true);

        // An empty sequence yields the enum's zero value.
        long valueBits = 0;
        foreach (T flag in flags)
        {
            long flagBits = Convert.ToInt64(flag);
            valueBits |= flagBits;
        }
        return (T)Enum.ToObject(typeof(T), valueBits);
    }

    public static string GetDescription<T>(this T value) where T : struct
    {
        CheckFlagsTypes<T>(false);

        // GetName returns null for a value that is not exactly one defined member, such as a
        // combination of flags, so the method then returns null.
        string name = Enum.GetName(typeof(T), value);

        if (name != null)
        {
            System.Reflection.FieldInfo field = typeof(T).GetField(name);
            if (field != null)
            {
                DescriptionAttribute attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;

                if (attribute != null)
                    return attribute.Description;
            }
        }
        return null;
    }

    public static string GetCustomValue<T>(this T value) where T : struct
    {
        CheckFlagsTypes<T>(false);

        string name = Enum.GetName(typeof(T), value);

        if (name != null)
        {
            System.Reflection.FieldInfo field = typeof(T).GetField(name);
            if (field != null)
            {
                ValueAttribute attribute = Attribute.GetCustomAttribute(field, typeof(ValueAttribute)) as ValueAttribute;

                if (attribute != null)
                    return attribute.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Yields each defined non-zero member of T whose bits are all set in value.
    /// </summary>
    private static IEnumerable<T> EnumerateFlags<T>(T value) where T : struct
    {
        // GetValues includes every defined member, so a named combination such as one equal to A|B
        // is yielded too when all of its bits are set, alongside A and B.
        foreach (T flag in Enum.GetValues(typeof(T)))
        {
            if (Convert.ToInt64(flag) != 0 && value.HasAllFlags(flag))
            {
                yield return flag;
            }
        }
    }
}
