/// <summary>
/// The tracking and page parameters of the runtime parameter file.
/// </summary>
public sealed class TrackingParams
{
    /// <summary>
    /// These are plain fields with no checks, and each is set only through its setter.
    /// </summary>
    private string _utmSource;
    private string _utmCampaign;
    /// <summary>
    /// The int ids read 0 until they are set, and a caller cannot tell that from a real 0.
    /// </summary>
    private int _landingPageId;
    private int _priceId;
    private int _publisherId;
    private int _isTrialLap;
    private int _upgradeHeartbeatInterval;
    /// <summary>
    /// The string parameters read null, not empty, until they are set.
    /// </summary>
    private string _utmPubId;
    private string _utmMedium;
    private string _msclkid;
    private string _at;
    private string _pxl;
    private string _ctx;
    private string _plt;
    private string _va;
    private string _lpid;
    private string _btnId;
    private string _vb;
    private string _vc;
    private string _referUrl;
    private int _startPage;
    private int _upgradePage;
    private string _gclid;

    /// <summary>
    /// Each getter returns exactly what its setter last stored.
    /// </summary>
    public string GetUtmSource()
    {
        return _utmSource;
    }

    /// <summary>
    /// The setters store any value, null included, and nothing here trims or validates it.
    /// </summary>
    public void SetUtmSource(string value)
    {
        _utmSource = value;
    }

    public string GetUtmCampaign()
    {
        return _utmCampaign;
    }

    public void SetUtmCampaign(string value)
    {
        _utmCampaign = value;
    }

    public int GetLandingPageId()
    {
        return _landingPageId;
    }

    public void SetLandingPageId(int value)
    {
        _landingPageId = value;
    }

    public int GetPriceId()
    {
        return _priceId;
    }

    public void SetPriceId(int value)
    {
        _priceId = value;
    }

    public int GetPublisherId()
    {
        return _publisherId;
    }

    public void SetPublisherId(int value)
    {
        _publisherId = value;
    }

    /// <summary>
    /// Although its name reads like a flag, this is an int, so callers compare it as a number.
    /// </summary>
    public int GetIsTrialLap()
    {
        return _isTrialLap;
    }

    public void SetIsTrialLap(int value)
    {
        _isTrialLap = value;
    }

    public int GetUpgradeHeartbeatInterval()
    {
        return _upgradeHeartbeatInterval;
    }

    /// <summary>
    /// The interval is stored as given, with no lower bound; a 0 or negative value is kept.
    /// </summary>
    public void SetUpgradeHeartbeatInterval(int value)
    {
        _upgradeHeartbeatInterval = value;
    }

    public string GetUtmPubId()
    {
        return _utmPubId;
    }

    public void SetUtmPubId(string value)
    {
        _utmPubId = value;
    }

    public string GetUtmMedium()
    {
        return _utmMedium;
    }

    public void SetUtmMedium(string value)
    {
        _utmMedium = value;
    }

    public string GetMsclkid()
    {
        return _msclkid;
    }

    public void SetMsclkid(string value)
    {
        _msclkid = value;
    }

    public string GetAt()
    {
        return _at;
    }

    public void SetAt(string value)
    {
        _at = value;
    }

    public string GetPxl()
    {
        return _pxl;
    }

    public void SetPxl(string value)
    {
        _pxl = value;
    }

    public string GetCtx()
    {
        return _ctx;
    }

    public void SetCtx(string value)
    {
        _ctx = value;
    }

    public string GetPlt()
    {
        return _plt;
    }

    public void SetPlt(string value)
    {
        _plt = value;
    }

    public string GetVa()
    {
        return _va;
    }

    public void SetVa(string value)
    {
        _va = value;
    }

    public string GetLpid()
    {
        return _lpid;
    }

    public void SetLpid(string value)
    {
        _lpid = value;
    }

    public string GetBtnId()
    {
        return _btnId;
    }

    public void SetBtnId(string value)
    {
        _btnId = value;
    }

    public string GetVb()
    {
        return _vb;
    }

    public void SetVb(string value)
    {
        _vb = value;
    }

    public string GetVc()
    {
        return _vc;
    }

    public void SetVc(string value)
    {
        _vc = value;
    }

    public string GetReferUrl()
    {
        return _referUrl;
    }

    /// <summary>
    /// The URL is kept as plain text and is not parsed or checked here.
    /// </summary>
    public void SetReferUrl(string value)
    {
        _referUrl = value;
    }

    public int GetStartPage()
    {
        return _startPage;
    }

    public void SetStartPage(int value)
    {
        _startPage = value;
    }

    public int GetUpgradePage()
    {
        return _upgradePage;
    }

    public void SetUpgradePage(int value)
    {
        _upgradePage = value;
    }

    public string GetGclid()
    {
        return _gclid;
    }

    public void SetGclid(string value)
    {
        _gclid = value;
    }
}
