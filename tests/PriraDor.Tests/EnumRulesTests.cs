/*
 * Pins the flag and value-attribute extension methods on the cEnumsAll and eSecScanType enums, the
 * key helpers of EnumKeyResolver, and ScanKey's composite key. Every test makes direct calls and
 * compares the result with literal expected values, so no state is shared and no setup or cleanup
 * is needed.
 */
using System;
using System.Linq;
using ElraRo.Base;
using ElraRo.SecBase;
using Xunit;
using static ElraRo.Base.cEnumsAll;

public class EnumRulesTests
{
    [Fact]
    public void FlagRulesCombineSetAndSplitScanCategories()
    {
        // chosen holds the two flags Security and WebProtection. The asserts below treat it as a
        // set: an any-of check passes when one flag overlaps, an all-of check needs both flags,
        // and the empty mask None is contained in every value but overlaps none.
        ScanCategories chosen = ScanCategories.Security.AddFlag(ScanCategories.WebProtection);

        Assert.True(chosen.HasAnyFlag(ScanCategories.DiskSpeedup | ScanCategories.Security));
        Assert.False(chosen.HasAllFlags(ScanCategories.DiskSpeedup | ScanCategories.Security));
        Assert.False(chosen.HasAnyFlag(ScanCategories.None));
        Assert.True(chosen.HasAllFlags(ScanCategories.None));
        Assert.Equal(ScanCategories.WebProtection, chosen.RemoveFlag(ScanCategories.Security));
        // GetFlags yields the set flags with Security before WebProtection, and CombineFlags
        // rebuilds the same value from them. An empty sequence combines to None rather than
        // throwing.
        Assert.Equal(new[] { ScanCategories.Security, ScanCategories.WebProtection }, chosen.GetFlags().ToArray());
        Assert.Equal(chosen, chosen.GetFlags().CombineFlags());
        Assert.Equal(ScanCategories.None, new ScanCategories[0].CombineFlags());
    }

    [Fact]
    public void FlagRulesRefuseEnumsWithoutFlags()
    {
        // Both calls must throw ArgumentException: the flag helpers reject an enum that is not a
        // flag enum, and GetCustomValue rejects a plain int.
        Assert.Throws<ArgumentException>(() => eSecScanType.Files.HasAnyFlag(eSecScanType.Folders));
        Assert.Throws<ArgumentException>(() => 5.GetCustomValue());
    }

    [Fact]
    public void ValueAttributeGivesTableNamesAndTextKeys()
    {
        Assert.Equal("files", eSecScanType.Files.GetCustomValue());
        // None and the undefined value 999 both give null, not an exception.
        Assert.Null(eSecScanType.None.GetCustomValue());
        Assert.Null(((eSecScanType)999).GetCustomValue());
        Assert.Equal("IDS_TIP_DESC1", EnumKeyResolver.GetDetailKey(OverviewTile.MalwareProtection));
        Assert.Equal("IDS_FIX_NOW", EnumKeyResolver.GetShortKey(OverviewTile.MalwareProtection));
    }

    [Fact]
    public void CompositeKeyJoinsTraceTypeWithHashOfSubTypeAndLabel()
    {
        ScanKey first = new ScanKey { SubType = eSubTypes.None, TraceType = ElraRo.JunkBase.eJunkTraceType.TempFiles, Label = "a" };
        ScanKey same = new ScanKey { SubType = eSubTypes.None, TraceType = ElraRo.JunkBase.eJunkTraceType.TempFiles, Label = "a", Extra = "other" };
        ScanKey other = new ScanKey { SubType = eSubTypes.None, TraceType = ElraRo.JunkBase.eJunkTraceType.TempFiles, Label = "b" };

        // The expected key is the trace type's name, an underscore, then the hash helper's output
        // for SubType's name followed by Label ("None" + "a"). Extra is not part of the key, so
        // same equals first, while a different Label changes it.
        Assert.Equal("TempFiles_" + EnumerableExtensions.GetGeneratedMd5OfItem("Nonea"), first.ToCompositeKey());
        Assert.Equal(first.ToCompositeKey(), same.ToCompositeKey());
        Assert.NotEqual(first.ToCompositeKey(), other.ToCompositeKey());
    }
}
