/*
 * BindingProxy is a Freezable whose Data dependency property can hold a binding. Declared as a
 * resource, it lets elements outside the visual tree reach that value through a StaticResource.
 * cColorSetterResultTabs is a value converter for a bound integer. It returns a color string when
 * MaxColor is set, or a localized scan-level label when only MaxText is set.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace FENRIREL.ViewModel.Utils {
  public class BindingProxy : Freezable {
    #region Overrides of Freezable
    /// <summary>
    /// Default is null, so Data reads null until it is set or bound.
    /// </summary>
    public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy),  new UIPropertyMetadata(null));

    /// <summary>
    /// Freezable needs this override to create new instances of the concrete type when it clones or
    /// freezes.
    /// </summary>
    protected override Freezable CreateInstanceCore() {
      return new BindingProxy();
    }

    public object Data {
      get { return this.GetValue(DataProperty);    }
      set { this.SetValue(DataProperty, value); }
    }
    #endregion
  }

  public class cColorSetterResultTabs : Freezable, IValueConverter {
    public static readonly DependencyProperty MaxColorProperty = DependencyProperty.Register("MaxColor", typeof (string), typeof (cColorSetterResultTabs));

    public string MaxColor {
      get { return (string) GetValue(MaxColorProperty);   }
      set { SetValue(MaxColorProperty, value); }
    }

    public static readonly DependencyProperty MaxTextProperty = DependencyProperty.Register("MaxText", typeof (int?), typeof (cColorSetterResultTabs));

    public int? MaxText {
      get { return (int?) GetValue(MaxTextProperty); }
      set { SetValue(MaxTextProperty, value); }
    }

    #region Overrides of Freezable
    protected override Freezable CreateInstanceCore() {
      return new cColorSetterResultTabs();
    }
    #endregion //Overrides of Freezable

    #region Implementation of IValueConverter
    /// <summary>
    /// MaxColor is checked first. With MaxColor set, value 0 gives the fixed color and value 3
    /// gives MaxColor. A non-int value skips both branches. When neither property is set, or value
    /// is null, the result is an empty string. Any exception is logged and "Red" is returned.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      try {
        if (MaxColor != null) {
          if (value != null && value is int) {
            int index = (int) value;
            if (index == 0) {
              return "#0DF4A9";
            }
            return MaxColor;
          }
        }

        // MaxText is read as a ScanStates.ScanLevel. A count above zero shows that level's label; zero or a
        // negative count shows the Low label.
        if ((MaxText != null) && value != null && (value is int)) {
          // The nullable is unwrapped here, which is safe because the MaxText != null check comes
          // first.
          ScanStates.ScanLevel e = (ScanStates.ScanLevel) MaxText.Value;
          int count = (int) value;
          if (count > 0) {
            return LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(e));
          }
          return LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(ScanStates.ScanLevel.Low));
        }
      }
      catch (Exception e) {
        const string color = "Red";

        AppContext.Log.LogException("cColorSetterResultTabs|Convert", e);
        return color;
      }

      return string.Empty;
    }

    /// <summary>
    /// The converter is one-way only, so it returns null for any value.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      return null;
    }
    #endregion
  }
}
