/*
 * Maps a JSON catalog record onto a plain class through Newtonsoft.Json property-name attributes,
 * so the C# property names can differ from the JSON keys. Nearly every field is kept as a raw
 * string, including the dates and flag-like values, so deserialization does no parsing or
 * validation on them. Only notDistributed, numInFamily, numInAppID and sortOrder are typed as bool
 * or int, and sortstring is left as object.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// All setters are public so the deserializer can fill them. There is no constructor, so a key
/// absent from the JSON leaves its property at the default: null for strings and lists, and false
/// or 0 for the value types.
/// </summary>
internal sealed class AppManifest
{
    /// <summary>
    /// SampleItem and SourceItem declare no members, so with default serializer settings each
    /// entry's contents are ignored and only the number of entries is kept.
    /// </summary>
    [JsonProperty("samples")]
    public IList<SampleItem> Samples { get; set; }
    [JsonProperty("sources")]
    public IList<SourceItem> Sources { get; set; }
    [JsonProperty("sampleFiles")]
    public IList<string> SampleFiles { get; set; }
    [JsonProperty("imageFiles")]
    public IList<string> ImageFiles { get; set; }
    [JsonProperty("lastUpdate")]
    public string LastUpdate { get; set; }
    [JsonProperty("appID")]
    public string AppId { get; set; }
    [JsonProperty("guid")]
    public string Guid { get; set; }
    [JsonProperty("appVersion")]
    public string AppVersion { get; set; }
    [JsonProperty("sealStatus")]
    public string SealStatus { get; set; }
    [JsonProperty("vendorKey")]
    public string VendorKey { get; set; }
    [JsonProperty("vendorName")]
    public string VendorName { get; set; }
    [JsonProperty("appName")]
    public string AppName { get; set; }
    /// <summary>
    /// Certification dates are plain strings, so no date format is enforced and a consumer must
    /// parse them itself.
    /// </summary>
    [JsonProperty("certificationDate")]
    public string CertificationDate { get; set; }
    [JsonProperty("certificationExpires")]
    public string CertificationExpires { get; set; }
    [JsonProperty("firstVersionCertified")]
    public string FirstVersionCertified { get; set; }
    [JsonProperty("type")]
    public string AppType { get; set; }
    [JsonProperty("category")]
    public string Category { get; set; }
    [JsonProperty("targetOS")]
    public string TargetOs { get; set; }
    [JsonProperty("targetBrowser")]
    public string TargetBrowser { get; set; }
    [JsonProperty("targetCustomer")]
    public string TargetCustomer { get; set; }
    [JsonProperty("ageAppropriate")]
    public string AgeAppropriate { get; set; }
    [JsonProperty("monetization")]
    public string Monetization { get; set; }
    [JsonProperty("valueProposition")]
    public string ValueProposition { get; set; }
    [JsonProperty("registeredAdNetworks")]
    public string RegisteredAdNetworks { get; set; }
    [JsonProperty("registeredAffiliateNetworks")]
    public string RegisteredAffiliateNetworks { get; set; }
    [JsonProperty("registeredCallCenters")]
    public string RegisteredCallCenters { get; set; }
    [JsonProperty("disclosureCustomerSupport")]
    public string DisclosureCustomerSupport { get; set; }
    [JsonProperty("disclosureReturnPolicy")]
    public string DisclosureReturnPolicy { get; set; }
    [JsonProperty("disclosureTrafficPolicy")]
    public string DisclosureTrafficPolicy { get; set; }
    /// <summary>
    /// A missing notDistributed key reads as false.
    /// </summary>
    [JsonProperty("notDistributed")]
    public bool NotDistributed { get; set; }
    [JsonProperty("familyName")]
    public string FamilyName { get; set; }
    [JsonProperty("numInFamily")]
    public int NumInFamily { get; set; }
    [JsonProperty("numInAppID")]
    public int NumInAppId { get; set; }
    [JsonProperty("sortOrder")]
    public int SortOrder { get; set; }
    /// <summary>
    /// Typed as object, so whatever JSON token appears here is kept: a string or number as a CLR
    /// primitive, or an object or array as a JToken.
    /// </summary>
    [JsonProperty("sortstring")]
    public object SortString { get; set; }
    [JsonProperty("isNotShownOnWebsite")]
    public string IsNotShownOnWebsite { get; set; }
}

/// <summary>
/// One entry of the catalog's "samples" list.
/// </summary>
internal sealed class SampleItem
{
}

/// <summary>
/// One entry of the catalog's "sources" list.
/// </summary>
internal sealed class SourceItem
{
}
