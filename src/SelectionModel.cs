/*
 * A bindable holder for a selected item's id, display text and attached data. Each setter stores
 * the value and raises a change notification through RaisePropertyChanged, even when the new value
 * equals the old one.
 */
using App.Dashboard;

public sealed class SelectionModel : NotifierViewModel
{
    private int _selectedValueId;
    private string _selectedDisplayValue;
    private object _selectedData;

    public int SelectedValueId
    {
        get { return _selectedValueId; }
        set
        {
            _selectedValueId = value;
            RaisePropertyChanged("SelectedValueId");
        }
    }

    public string SelectedDisplayValue
    {
        get { return _selectedDisplayValue; }
        set
        {
            _selectedDisplayValue = value;
            RaisePropertyChanged("SelectedDisplayValue");
        }
    }

    public object SelectedData
    {
        get { return _selectedData; }
        set
        {
            _selectedData = value;
            RaisePropertyChanged("SelectedData");
        }
    }
}
