/*
 * A WPF time picker that shows hours, minutes, seconds and an optional AM/PM part, each selected
 * through its own toggle. It keeps its value both in the private selectedTime and, as a string, in
 * the bindable CustomDateTime property. Digit keys, arrow keys and the up and down handlers change
 * selectedTime, then write it back through EnumerableExtensions.ToDateTimeString into
 * CustomDateTime. Setting CustomDateTime, from those handlers or from a binding, runs
 * OnCustomDateTimeChanged, which parses the string back into selectedTime and redraws the part
 * texts and the watermark or time grid. The toggle Checked handlers uncheck the other parts so one
 * part is checked and shown white, and every focus change is queued on the dispatcher at
 * ContextIdle rather than made at once.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace App.Dashboard
{
	public sealed partial class TimePickerControl : System.Windows.Controls.UserControl
	{
		
		/// <summary>
		/// Each picker's own time, so two pickers on one screen keep their values apart.
		/// </summary>
		private System.DateTime selectedTime;
		
		/// <summary>
		/// This picker's copy of IsAmPm; the key, step and display code read this rather than the
		/// property.
		/// </summary>
		private bool showAmPm = true;
		
		/// <summary>
		/// Label for times before noon in the 12-hour display; set once in the static constructor
		/// and shared by all pickers.
		/// </summary>
		private static System.String amText;
		
		/// <summary>
		/// Label shown when the time of day is 12:00 or later in the 12-hour display.
		/// </summary>
		private static System.String pmText;

		
		/// <summary>
		/// Registered in the static constructor; its change callback copies the value into
		/// showAmPm.
		/// </summary>
		public static System.Windows.DependencyProperty IsAmPmProperty;

		
		/// <summary>
		/// Holds the watermark text; when it is non-empty, a time equal to DateTime.MinValue shows
		/// the watermark grid instead of the time grid.
		/// </summary>
		public static System.Windows.DependencyProperty WaterMarkTextStringProperty;

		
		/// <summary>
		/// The picker's value as a string, and the only route by which new times reach the display:
		/// handlers write it, and its change callback parses and redraws. WPF runs that callback
		/// only when the new string differs from the current value.
		/// </summary>
		public static System.Windows.DependencyProperty CustomDateTimeProperty;

		
		/// <summary>
		/// White brush given to the text of the part whose toggle is checked; set in
		/// InitializeColors.
		/// </summary>
		private System.Windows.Media.SolidColorBrush selectedBrush;

		
		/// <summary>
		/// Brush for the texts of unchecked parts; OnForegroundColorCodeChanged replaces it with
		/// the custom colour.
		/// </summary>
		private System.Windows.Media.SolidColorBrush normalBrush;

		
		/// <summary>
		/// Holds a colour string for ColorConverter, such as "#bcbcbc", applied to every text,
		/// separator and arrow of the picker.
		/// </summary>
		public static System.Windows.DependencyProperty ForegroundColorCodeProperty;

		
		/// <summary>
		/// Named elements exist only after InitializeComponent, so it must run before
		/// InitializeColors, which touches them. Any exception is traced and swallowed, which can
		/// leave the picker partly set up. This code writes the part texts only in
		/// OnCustomDateTimeChanged, so the starting selectedTime is not shown until CustomDateTime
		/// is set.
		/// </summary>
		public TimePickerControl()
		{
			try
			{
				this.InitializeComponent();
				selectedTime = System.DateTime.Now;

				// Key presses raised in the picker or bubbling up from its children reach
				// TimePicker_KeyDown.
				this.KeyDown += new System.Windows.Input.KeyEventHandler(this.TimePicker_KeyDown);

				this.InitializeColors();
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		
		/// <summary>
		/// Runs once before the first picker is created, setting the shared labels and registering
		/// the four dependency properties.
		/// </summary>
		static TimePickerControl()
		{
			amText = "AM";

			pmText = "PM";

			// Defaults to the 12-hour display, matching showAmPm's starting value.
			IsAmPmProperty = System.Windows.DependencyProperty.Register("IsAmPm", typeof(bool), typeof(TimePickerControl), new System.Windows.UIPropertyMetadata(true, new System.Windows.PropertyChangedCallback(OnIsAmPmChanged)));

			// Default null, so there is no watermark until a value is given.
			WaterMarkTextStringProperty = System.Windows.DependencyProperty.Register("WaterMarkTextString", typeof(string), typeof(TimePickerControl), new System.Windows.UIPropertyMetadata(null, new System.Windows.PropertyChangedCallback(OnWaterMarkTextStringChanged)));

			// The default is DateTime.MinValue in string form, and WPF does not run the callback
			// for a default, so a new picker keeps the layout set by InitializeColors until a
			// value is set.
			CustomDateTimeProperty = System.Windows.DependencyProperty.Register("CustomDateTime", typeof(string), typeof(TimePickerControl), new System.Windows.UIPropertyMetadata(System.DateTime.MinValue.ToString(), new System.Windows.PropertyChangedCallback(OnCustomDateTimeChanged)));

			// WPF does not run the callback for this default, so "#bcbcbc" is not applied on its
			// own; the picker keeps the "#303030" from InitializeColors until the property is set.
			ForegroundColorCodeProperty = System.Windows.DependencyProperty.Register("ForegroundColorCode", typeof(string), typeof(TimePickerControl), new System.Windows.UIPropertyMetadata("#bcbcbc", new System.Windows.PropertyChangedCallback(OnForegroundColorCodeChanged)));
		}

		
		
		
		/// <summary>
		/// Stored on the dependency property; code inside the picker reads showAmPm instead.
		/// </summary>
		public bool IsAmPm
		{
			get
			{
				return (bool)base.GetValue(IsAmPmProperty);
			}
			set
			{
				base.SetValue(IsAmPmProperty, value);
			}
		}

		
		/// <summary>
		/// Only updates showAmPm: the arrow keys and AM/PM stepping follow the new mode at once,
		/// while the part texts switch between 12- and 24-hour form the next time CustomDateTime
		/// changes.
		/// </summary>
		private static void OnIsAmPmChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			TimePickerControl control = null;

			try
			{
				control = (TimePickerControl)sender;

				control.showAmPm = control.IsAmPm;
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}

			finally
			{
				control = null;
			}
		}

		
		
		
		
		public string WaterMarkTextString
		{

			get
			{
				return (string)base.GetValue(WaterMarkTextStringProperty);
			}

			set
			{
				base.SetValue(WaterMarkTextStringProperty, value);
			}
		}

		
		
		
		/// <summary>
		/// Copies the text into watermarkText, then, only for non-empty text, re-reads the time and
		/// picks which grid shows. With empty text the grids keep whatever visibility they had.
		/// </summary>
		private static void OnWaterMarkTextStringChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			TimePickerControl control = null;

			try
			{

				control = (TimePickerControl)sender;

				control.watermarkText.Text = control.WaterMarkTextString;


				if (!string.IsNullOrEmpty(control.WaterMarkTextString))
				{
					// The time is taken from CustomDateTime, so a time already bound or chosen is
					// kept and shown; only with none (MinValue) does the watermark show.
					control.selectedTime = EnumerableExtensions.ParseDateTime(control.CustomDateTime);

					if (control.selectedTime == System.DateTime.MinValue)
					{
						control.timeGrid.Visibility = System.Windows.Visibility.Hidden;

						control.watermarkGrid.Visibility = System.Windows.Visibility.Visible;
					}

					else
					{
						control.watermarkGrid.Visibility = System.Windows.Visibility.Hidden;

						control.timeGrid.Visibility = System.Windows.Visibility.Visible;
					}
				}
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}

			finally
			{
				control = null;
			}
		}

		
		
		
		
		public string CustomDateTime
		{
			get
			{
				return (string)base.GetValue(CustomDateTimeProperty);
			}
			set
			{
				base.SetValue(CustomDateTimeProperty, value);
			}
		}

		
		
		
		/// <summary>
		/// Overwrites selectedTime with the parsed string, so a value set from outside replaces the
		/// picker's own time.
		/// </summary>
		private static void OnCustomDateTimeChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			TimePickerControl control = null;

			try
			{
				control = (TimePickerControl)sender;

				control.selectedTime = EnumerableExtensions.ParseDateTime(control.CustomDateTime);

				// In 12-hour form "hh" gives 01 to 12; 13:05:09 shows 01, 05, 09 and PM, and
				// 00:30:00 shows 12, 30, 00 and AM.
				if (control.showAmPm)
				{
					control.amPmGrid.Visibility = System.Windows.Visibility.Visible;

					control.hoursText.Text = Convert.ToInt32(control.selectedTime.ToString("hh")).ToString("00");

					control.minutesText.Text = Convert.ToInt32(control.selectedTime.ToString("mm")).ToString("00");

					control.secondsText.Text = Convert.ToInt32(control.selectedTime.ToString("ss")).ToString("00");

					// TotalHours includes the fraction, so 11:59:59 is about 11.9997 and stays AM,
					// while 12:00:00 is exactly 12 and shows PM.
					if (control.selectedTime.TimeOfDay.TotalHours >= 12.0)
					{
						control.amPmText.Text = pmText;
					}

					else
					{
						control.amPmText.Text = amText;
					}
				}

				else
				{
					control.amPmGrid.Visibility = System.Windows.Visibility.Hidden;

					// 24-hour form shows the hour as 00 to 23; 13:05:09 shows 13, 05, 09 with the
					// AM/PM grid hidden.
					control.hoursText.Text = control.selectedTime.Hour.ToString("00");

					control.minutesText.Text = control.selectedTime.Minute.ToString("00");

					control.secondsText.Text = control.selectedTime.Second.ToString("00");
				}

				// Same grid choice as the watermark callback; without watermark text the grids are
				// left as they are, so MinValue shows as midnight.
				if (!string.IsNullOrEmpty(control.WaterMarkTextString))
				{
					if (control.selectedTime == System.DateTime.MinValue)
					{
						control.timeGrid.Visibility = System.Windows.Visibility.Hidden;

						control.watermarkGrid.Visibility = System.Windows.Visibility.Visible;
					}

					else
					{
						control.watermarkGrid.Visibility = System.Windows.Visibility.Hidden;

						control.timeGrid.Visibility = System.Windows.Visibility.Visible;
					}
				}
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}

			finally
			{
				control = null;
			}
		}

		
		
		
		
		public string ForegroundColorCode
		{
			get
			{
				return (string)base.GetValue(ForegroundColorCodeProperty);
			}
			set
			{
				base.SetValue(ForegroundColorCodeProperty, value);
			}
		}

		
		
		
		/// <summary>
		/// Builds one brush from the colour string, gives it to every text, separator and arrow,
		/// and keeps it as normalBrush for later unchecks. ConvertFromString runs before any
		/// assignment, so a string it cannot convert changes nothing and is only traced. The brush
		/// also covers the checked part's text, whose white highlight returns only when a toggle
		/// handler runs again.
		/// </summary>
		private static void OnForegroundColorCodeChanged(System.Windows.DependencyObject sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			TimePickerControl control = null;

			try
			{
				control = (TimePickerControl)sender;

				var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(control.ForegroundColorCode));

				control.hoursSeparator.Foreground = brush;

				control.minutesSeparator.Foreground = brush;

				control.hoursText.Foreground = brush;

				control.minutesText.Foreground = brush;

				control.secondsText.Foreground = brush;

				control.amPmText.Foreground = brush;

				control.watermarkText.Foreground = brush;

				control.upArrowText.Foreground = brush;

				control.downArrowText.Foreground = brush;

				control.normalBrush = brush;
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}

			finally
			{
				control = null;
			}
		}


		private void InitializeColors()
		{
			try
			{
				// Starting colours before any ForegroundColorCode change; selectedBrush and
				// normalBrush are only used by the toggle handlers.
				var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#303030"));

				this.hoursSeparator.Foreground = brush;

				this.minutesSeparator.Foreground = brush;

				this.hoursText.Foreground = brush;

				this.minutesText.Foreground = brush;

				this.secondsText.Foreground = brush;

				this.amPmText.Foreground = brush;

				this.watermarkText.Foreground = brush;
				this.upArrowText.Foreground = brush;

				this.downArrowText.Foreground = brush;

				// The time grid starts visible and the watermark hidden; only the watermark and
				// CustomDateTime callbacks change this, and only when watermark text is set.
				this.timeGrid.Visibility = System.Windows.Visibility.Visible;
				this.watermarkGrid.Visibility = System.Windows.Visibility.Hidden;

				this.selectedBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffffff"));

				// Unchecking a part resets its text to this colour; a ForegroundColorCode change
				// replaces it with the custom colour.
				this.normalBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#303030"));
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Digits go to EnterDigit; Left and Right move the checked part around the ring hours,
		/// minutes, seconds, then AM/PM in 12-hour mode only, wrapping at both ends; Up and Down
		/// reuse the step handlers. With no part checked, Left and Right do nothing, while Up and
		/// Down first check hours through EnsureSelection. Other keys are ignored.
		/// </summary>
		private void TimePicker_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			try
			{
				// The main-row and number-pad digit keys are each a contiguous range in the Key
				// enumeration, so two range checks cover all twenty keys.
				bool isDigit = ((e.Key >= System.Windows.Input.Key.D0 && e.Key <= System.Windows.Input.Key.D9) || (e.Key >= System.Windows.Input.Key.NumPad0 && e.Key <= System.Windows.Input.Key.NumPad9));

				if (isDigit)
				{

					switch (e.Key)
					{
						case System.Windows.Input.Key.D0:
						case System.Windows.Input.Key.NumPad0:

							this.EnterDigit(0);
							break;

						case System.Windows.Input.Key.D1:
						case System.Windows.Input.Key.NumPad1:

							this.EnterDigit(1);
							break;

						case System.Windows.Input.Key.D2:
						case System.Windows.Input.Key.NumPad2:

							this.EnterDigit(2);
							break;

						case System.Windows.Input.Key.D3:
						case System.Windows.Input.Key.NumPad3:

							this.EnterDigit(3);
							break;

						case System.Windows.Input.Key.D4:
						case System.Windows.Input.Key.NumPad4:

							this.EnterDigit(4);
							break;

						case System.Windows.Input.Key.D5:
						case System.Windows.Input.Key.NumPad5:

							this.EnterDigit(5);
							break;

						case System.Windows.Input.Key.D6:
						case System.Windows.Input.Key.NumPad6:

							this.EnterDigit(6);
							break;

						case System.Windows.Input.Key.D7:
						case System.Windows.Input.Key.NumPad7:

							this.EnterDigit(7);
							break;

						case System.Windows.Input.Key.D8:
						case System.Windows.Input.Key.NumPad8:

							this.EnterDigit(8);
							break;

						case System.Windows.Input.Key.D9:
						case System.Windows.Input.Key.NumPad9:

							this.EnterDigit(9);
							break;
					}

				}

				else
				{
					// Left from hours wraps to the last part, which is AM/PM in 12-hour mode and
					// seconds otherwise; Left from AM/PM goes back to seconds.
					if (e.Key == System.Windows.Input.Key.Left)
					{
						if (this.hoursToggle.IsChecked == true)
						{
							if (showAmPm)
							{
								// The Checked handlers are called directly with null arguments,
								// which they do not read; each one sets the toggle states itself.
								this.AmPmToggle_Checked(null, null);
							}

							else
							{
								this.SecondsToggle_Checked(null, null);
							}
						}

						else if (this.minutesToggle.IsChecked == true)
						{
							this.HoursToggle_Checked(null, null);
						}

						else if (this.secondsToggle.IsChecked == true)
						{
							this.MinutesToggle_Checked(null, null);
						}

						else if (this.amPmToggle.IsChecked == true)
						{
							this.SecondsToggle_Checked(null, null);
						}
					}

					else if (e.Key == System.Windows.Input.Key.Right)
					{
						if (this.hoursToggle.IsChecked == true)
						{
							this.MinutesToggle_Checked(null, null);
						}

						else if (this.minutesToggle.IsChecked == true)
						{
							this.SecondsToggle_Checked(null, null);
						}

						else if (this.secondsToggle.IsChecked == true)
						{
							if (showAmPm)
							{
								this.AmPmToggle_Checked(null, null);
							}

							else
							{
								this.HoursToggle_Checked(null, null);
							}
						}

						else if (this.amPmToggle.IsChecked == true)
						{
							this.HoursToggle_Checked(null, null);
						}
					}

					else if (e.Key == System.Windows.Input.Key.Up)
					{
						// Up and Down behave exactly like the step handlers, including checking
						// hours when nothing is checked.
						this.UpButton_Click(null, null);
					}

					else if (e.Key == System.Windows.Input.Key.Down)
					{
						this.DownButton_Click(null, null);
					}
				}
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Builds a two-digit value for the checked part from successive digits: a single-digit
		/// value gets the new digit appended, and when the value already has two digits or the
		/// result would be out of range, the new digit starts over. Hours use 0 to 23 even in
		/// 12-hour mode. With nothing checked, selectedTime is unchanged and writing the same
		/// string back to CustomDateTime raises no change.
		/// </summary>
		private void EnterDigit(int digit)
		{
			try
			{
				if (this.hoursToggle.IsChecked == true)
				{
					// Hour 15 typed 7 gives 7, since 15 already has two digits.
					if (selectedTime.Hour > 9)
					{
						selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, digit, selectedTime.Minute, selectedTime.Second);
					}

					else
					{
						// Hour 1 typed 5 gives 15; hour 2 typed 3 gives 23; hour 7 typed 3 gives
						// 73, over 23, so the hour becomes 3. From hour 0 a digit simply becomes
						// the hour: 0 typed 8 gives 8.
						int hours = (selectedTime.Hour * 10) + digit;

						if (hours > 23)
						{
							selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, digit, selectedTime.Minute, selectedTime.Second);
						}

						else
						{
							selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, hours, selectedTime.Minute, selectedTime.Second);
						}
					}

					// Focus returns to the hours toggle only after work queued at higher
					// dispatcher priority, including the layout and render that follow the
					// CustomDateTime write below.
					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusHoursAfterDigit));
				}

				else if (this.minutesToggle.IsChecked == true)
				{
					if (selectedTime.Minute > 9)
					{
						selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, selectedTime.Hour, digit, selectedTime.Second);
					}

					else
					{
						// Minute 6 typed 8 gives 68, over 59, so the minute becomes 8; minute 4
						// typed 5 gives 45.
						int minutes = (selectedTime.Minute * 10) + digit;

						if (minutes > 59)
						{
							selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, selectedTime.Hour, digit, selectedTime.Second);
						}

						else
						{
							selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, selectedTime.Hour, minutes, selectedTime.Second);
						}
					}

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusMinutesAfterDigit));
				}

				else if (this.secondsToggle.IsChecked == true)
				{
					if (selectedTime.Second > 9)
					{
						selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, selectedTime.Hour, selectedTime.Minute, digit);
					}

					else
					{
						// Seconds follow the minute rule: second 5 typed 9 gives 59, second 7
						// typed 2 gives 72 and so becomes 2.
						int seconds = (selectedTime.Second * 10) + digit;

						if (seconds > 59)
						{
							selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, selectedTime.Hour, selectedTime.Minute, digit);
						}

						else
						{
							selectedTime = this.CreateDateTime(selectedTime.Year, selectedTime.Month, selectedTime.Day, selectedTime.Hour, selectedTime.Minute, seconds);
						}
					}

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusSecondsAfterDigit));
				}

				// The date is kept as it was, unlike the step handlers, which use EnsureDate; a
				// digit typed while the value is DateTime.MinValue keeps that date, and typing 0
				// into its hours leaves the value equal to MinValue, so a watermark stays shown.
				CustomDateTime = EnumerableExtensions.ToDateTimeString(selectedTime);
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Adds one unit to the checked part, carrying into the other parts and the date: 23:30
		/// plus an hour is 00:30 the next day, and 10:59 plus a minute is 11:00. On the AM/PM part,
		/// only in 12-hour mode, it adds twelve hours, which flips the half of the day: 09:00
		/// becomes 21:00, and 21:00 becomes 09:00 the next day.
		/// </summary>
		private void UpButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				// With no part checked, this checks hours, so the step below applies to hours.
				this.EnsureSelection();

				if (this.hoursToggle.IsChecked == true)
				{
					// A value equal to MinValue is moved to midnight today first, so stepping down
					// from an empty picker gives 23:00 yesterday instead of going below the
					// earliest DateTime.
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddHours(1);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusHoursAfterUp));
				}

				else if (this.minutesToggle.IsChecked == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddMinutes(1);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusMinutesAfterUp));
				}

				else if (this.secondsToggle.IsChecked == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddSeconds(1);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusSecondsAfterUp));
				}

				else if (this.amPmToggle.IsChecked == true && showAmPm == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddHours(12);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusAmPmAfterUp));
				}

				CustomDateTime = EnumerableExtensions.ToDateTimeString(selectedTime);
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Mirror of UpButton_Click, subtracting one unit: 00:30 less an hour is 23:30 the previous
		/// day, and on AM/PM 21:00 becomes 09:00 and 09:00 becomes 21:00 the previous day. If a
		/// step would go below the earliest DateTime, the Add call throws before selectedTime is
		/// assigned, the exception is traced and the value stays as it was.
		/// </summary>
		private void DownButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.EnsureSelection();

				if (this.hoursToggle.IsChecked == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddHours(-1);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusHoursAfterDown));
				}

				else if (this.minutesToggle.IsChecked == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddMinutes(-1);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusMinutesAfterDown));
				}

				else if (this.secondsToggle.IsChecked == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddSeconds(-1);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusSecondsAfterDown));
				}

				else if (this.amPmToggle.IsChecked == true && showAmPm == true)
				{
					selectedTime = this.EnsureDate(selectedTime);

					selectedTime = selectedTime.AddHours(-12);

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusAmPmAfterDown));
				}

				CustomDateTime = EnumerableExtensions.ToDateTimeString(selectedTime);
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Unchecks the other toggles, queues focus, colours hours white and the other texts with
		/// normalBrush. Setting hoursToggle itself is what checks it when the key handler calls
		/// this directly; if it is already checked, the assignment changes nothing.
		/// </summary>
		private void HoursToggle_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.minutesToggle.IsChecked = false;

				this.secondsToggle.IsChecked = false;

				this.amPmToggle.IsChecked = false;

				this.hoursToggle.IsChecked = true;

				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusHoursAfterCheck));

				this.hoursText.Foreground = this.selectedBrush;


				this.minutesText.Foreground = this.normalBrush;

				this.secondsText.Foreground = this.normalBrush;

				this.amPmText.Foreground = this.normalBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Returns the hours text to the normal colour.
		/// </summary>
		private void HoursToggle_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.hoursText.Foreground = this.normalBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Same pattern as HoursToggle_Checked, with minutes as the one checked and white part.
		/// </summary>
		private void MinutesToggle_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.hoursToggle.IsChecked = false;

				this.secondsToggle.IsChecked = false;

				this.amPmToggle.IsChecked = false;

				this.minutesToggle.IsChecked = true;

				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusMinutesAfterCheck));

				this.hoursText.Foreground = this.normalBrush;


				this.minutesText.Foreground = this.selectedBrush;

				this.secondsText.Foreground = this.normalBrush;

				this.amPmText.Foreground = this.normalBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		private void MinutesToggle_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.minutesText.Foreground = this.normalBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Same pattern, with seconds as the one checked and white part.
		/// </summary>
		private void SecondsToggle_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.hoursToggle.IsChecked = false;

				this.minutesToggle.IsChecked = false;

				this.amPmToggle.IsChecked = false;

				this.secondsToggle.IsChecked = true;

				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusSecondsAfterCheck));

				this.hoursText.Foreground = this.normalBrush;


				this.minutesText.Foreground = this.normalBrush;

				this.secondsText.Foreground = this.selectedBrush;

				this.amPmText.Foreground = this.normalBrush;

			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		private void SecondsToggle_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.secondsText.Foreground = this.normalBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Same pattern for AM/PM; the key handler reaches it only in 12-hour mode.
		/// </summary>
		private void AmPmToggle_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.hoursToggle.IsChecked = false;

				this.minutesToggle.IsChecked = false;

				this.secondsToggle.IsChecked = false;

				this.amPmToggle.IsChecked = true;

				this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusAmPmAfterCheck));

				this.hoursText.Foreground = this.normalBrush;


				this.minutesText.Foreground = this.normalBrush;

				this.secondsText.Foreground = this.normalBrush;

				this.amPmText.Foreground = this.selectedBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Returns the AM/PM text to the normal colour.
		/// </summary>
		private void AmPmToggle_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			try
			{
				this.amPmText.Foreground = this.normalBrush;
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Finds a selection only if a counted toggle is checked; otherwise it checks hours and
		/// queues focus to it. In 24-hour mode the AM/PM toggle is not counted, so a checked AM/PM
		/// toggle alone still leads to hours being checked.
		/// </summary>
		private void EnsureSelection()
		{
			try
			{
				bool anyChecked = false;

				if (showAmPm)
				{
					// Convert.ToBoolean on the boxed bool? treats null, the indeterminate state,
					// as false.
					anyChecked = Convert.ToBoolean(this.hoursToggle.IsChecked);

					if (anyChecked == false)
					{
						anyChecked = Convert.ToBoolean(this.minutesToggle.IsChecked);
					}

					if (anyChecked == false)
					{
						anyChecked = Convert.ToBoolean(this.secondsToggle.IsChecked);
					}

					if (anyChecked == false)
					{
						anyChecked = Convert.ToBoolean(this.amPmToggle.IsChecked);
					}
				}

				else
				{
					anyChecked = Convert.ToBoolean(this.hoursToggle.IsChecked);

					if (anyChecked == false)
					{
						anyChecked = Convert.ToBoolean(this.minutesToggle.IsChecked);
					}

					if (anyChecked == false)
					{
						anyChecked = Convert.ToBoolean(this.secondsToggle.IsChecked);
					}
				}

				if (anyChecked == false)
				{
					this.hoursToggle.IsChecked = true;

					this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(this.FocusHoursAfterEnsure));
				}
			}

			catch (System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// The DateTime constructor throws for out-of-range parts; EnterDigit passes hours 0 to 23,
		/// minutes and seconds 0 to 59, and the year, month and day it already had.
		/// </summary>
		private System.DateTime CreateDateTime(int year, int month, int day, int hour, int minute, int second)
		{
			return new System.DateTime(year, month, day, hour, minute, second);
		}

		/// <summary>
		/// Only a value exactly equal to DateTime.MinValue is replaced; any other value, even on
		/// the same year-1 date, is returned as is. MinValue's time parts are all zero, so the
		/// result is midnight today.
		/// </summary>
		private System.DateTime EnsureDate(System.DateTime value)
		{
			if (value == System.DateTime.MinValue)
			{

				var now = System.DateTime.Now;

				// Year, month and day all come from the one reading, so they name the same day.
				return new System.DateTime(now.Year, now.Month, now.Day, value.Hour, value.Minute, value.Second);
			}

			return value;
		}

		/// <summary>
		/// Deferred focus targets queued by EnterDigit; each one only focuses its toggle, as do the
		/// other Focus methods below.
		/// </summary>
		private void FocusHoursAfterDigit()
		{
			this.hoursToggle.Focus();
		}

		private void FocusMinutesAfterDigit()
		{
			this.minutesToggle.Focus();
		}

		private void FocusSecondsAfterDigit()
		{
			this.secondsToggle.Focus();
		}

		/// <summary>
		/// Targets queued by UpButton_Click.
		/// </summary>
		private void FocusHoursAfterUp()
		{
			this.hoursToggle.Focus();
		}

		private void FocusMinutesAfterUp()
		{
			this.minutesToggle.Focus();
		}

		private void FocusSecondsAfterUp()
		{
			this.secondsToggle.Focus();
		}

		private void FocusAmPmAfterUp()
		{
			this.amPmToggle.Focus();
		}

		/// <summary>
		/// Targets queued by DownButton_Click.
		/// </summary>
		private void FocusHoursAfterDown()
		{
			this.hoursToggle.Focus();
		}

		private void FocusMinutesAfterDown()
		{
			this.minutesToggle.Focus();
		}

		private void FocusSecondsAfterDown()
		{
			this.secondsToggle.Focus();
		}

		private void FocusAmPmAfterDown()
		{
			this.amPmToggle.Focus();
		}

		/// <summary>
		/// Targets queued by the toggle Checked handlers.
		/// </summary>
		private void FocusHoursAfterCheck()
		{
			this.hoursToggle.Focus();
		}

		private void FocusMinutesAfterCheck()
		{
			this.minutesToggle.Focus();
		}

		private void FocusSecondsAfterCheck()
		{
			this.secondsToggle.Focus();
		}

		private void FocusAmPmAfterCheck()
		{
			this.amPmToggle.Focus();
		}

		/// <summary>
		/// Target queued by EnsureSelection when it checks hours.
		/// </summary>
		private void FocusHoursAfterEnsure()
		{
			this.hoursToggle.Focus();
		}
	}
}
