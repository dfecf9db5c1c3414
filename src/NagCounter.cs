/// <summary>
/// Holds the state of a reminder prompt: its kind, level, how many times it has been shown, the
/// limit and an enabled flag.
/// </summary>
public sealed class NagCounter
{
    private int _iCheckNotify;
    private ElraRo.NagBase.eNagType _strCheckNotify;
    private int _iCheckNotifyMax;
    private int _intToIndefinitely;
    private bool _bSearchTicker;

    public int GetLevel()
    {
        return _iCheckNotify;
    }

    public void SetLevel(int value)
    {
        _iCheckNotify = value;
    }

    public ElraRo.NagBase.eNagType GetKind()
    {
        return _strCheckNotify;
    }

    public void SetKind(ElraRo.NagBase.eNagType value)
    {
        _strCheckNotify = value;
    }

    public int GetThreshold()
    {
        return _iCheckNotifyMax;
    }

    public void SetThreshold(int value)
    {
        _iCheckNotifyMax = value;
    }

    public int GetCount()
    {
        return _intToIndefinitely;
    }

    public void SetCount(int value)
    {
        _intToIndefinitely = value;
    }

    public bool GetEnabled()
    {
        return _bSearchTicker;
    }

    public void SetEnabled(bool value)
    {
        _bSearchTicker = value;
    }

    /// <summary>
    /// This is true once the shown count reaches the limit. For example, count 3 and threshold 3
    /// gives true. A threshold of zero or less is reached immediately.
    /// </summary>
    public bool ReachedThreshold()
    {
        return GetCount() >= GetThreshold();
    }
}
