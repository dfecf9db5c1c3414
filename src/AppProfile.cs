/*
 * Holds a named profile's path, caption, priority, enabled flag and browser type. Name, path and
 * caption start as empty strings, priority starts at 0 and enabled starts as false.
 */
using System;
using ElraRo.WebBase;

public sealed class AppProfile
{
    public AppProfile()
    {
        Name = "";
        Path = "";
    }

    public String Name { get; set; }
    public String Path { get; set; }
    String _caption = "";

    public String GetCaption()
    {
        return this._caption;
    }

    public void SetCaption(String value)
    {
        this._caption = value;
    }

    Int32 _priority = 0;

    public Int32 GetPriority()
    {
        return this._priority;
    }

    public void SetPriority(Int32 value)
    {
        this._priority = value;
    }

    Boolean _enabled = false;

    public Boolean GetEnabled()
    {
        return this._enabled;
    }

    public void SetEnabled(Boolean value)
    {
        this._enabled = value;
    }
    /// <summary>
    /// No initializer, so this field starts at the enum's zero value until SetBrowserType is
    /// called.
    /// </summary>
    eBrowserType _browserType;
    public eBrowserType GetBrowserType()
    {
        return _browserType;
    }
    public void SetBrowserType(eBrowserType value)
    {
        _browserType = value;
    }
}
