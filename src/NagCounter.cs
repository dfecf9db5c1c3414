/// <summary>
/// Holds one counter's level, kind, threshold, running count and enabled flag behind plain get/set
/// method pairs with no range checks, so any value, including negative counts, is stored as given.
/// ReachedThreshold compares the current count with the threshold: count 3 against threshold 3
/// gives true, count 2 gives false.
/// </summary>
public sealed class NagCounter
{
    private int _level;
    private ElraRo.NagBase.eNagType _kind;
    private int _threshold;
    private int _count;
    private bool _enabled;

    public int GetLevel()
    {
        return _level;
    }

    public void SetLevel(int value)
    {
        _level = value;
    }

    public ElraRo.NagBase.eNagType GetKind()
    {
        return _kind;
    }

    public void SetKind(ElraRo.NagBase.eNagType value)
    {
        _kind = value;
    }

    public int GetThreshold()
    {
        return _threshold;
    }

    public void SetThreshold(int value)
    {
        _threshold = value;
    }

    public int GetCount()
    {
        return _count;
    }

    public void SetCount(int value)
    {
        _count = value;
    }

    public bool GetEnabled()
    {
        return _enabled;
    }

    public void SetEnabled(bool value)
    {
        _enabled = value;
    }

    public bool ReachedThreshold()
    {
        return GetCount() >= GetThreshold();
    }
}
