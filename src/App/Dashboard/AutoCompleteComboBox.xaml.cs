/*
 * Adds a watermark and type-ahead to ComboBox, driven by the template's PART_EditableTextBox.
 * OnApplyTemplate hooks the text box events. Key presses set isTyping, and TextChanged asks
 * ShouldSearch whether the new text needs work, then queues ShowMatchingSuggestions or
 * ShowAllSuggestions at idle priority. The selectedText field is shared state: SelectionChanged,
 * the SelectedContent callback and ShowMatchingSuggestions update it, and ShouldSearch skips any
 * text equal to it. suppressLostFocus lets the text box handlers stop ComboBox_LostFocus from
 * resetting Text.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace App.Dashboard
{
	public sealed partial class AutoCompleteComboBox : ComboBox
	{
		/// <summary>
		/// If InitializeComponent throws, the error is traced and the control is built without its
		/// XAML content.
		/// </summary>
		public AutoCompleteComboBox()
		{
			try
			{
				this.InitializeComponent();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		public ObservableCollection<SelectionModel> AutoCompleteItems
		{
			get
			{
				return (ObservableCollection<SelectionModel>)base.GetValue(AutoCompleteComboBox.AutoCompleteItemsProperty);
			}
			set
			{
				base.SetValue(AutoCompleteComboBox.AutoCompleteItemsProperty, value);
			}
		}

		/// <summary>
		/// Runs only when AutoCompleteItems changes, not for the default value, so ItemsSource
		/// stays unset until the property is assigned or a Show method reassigns it.
		/// </summary>
		private static void OnAutoCompleteItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			AutoCompleteComboBox comboBox = null;
			try
			{
				comboBox = (AutoCompleteComboBox)sender;
				comboBox.ItemsSource = (ObservableCollection<SelectionModel>)e.NewValue;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				comboBox = null;
			}
		}

		public string SelectedContent
		{
			get
			{
				return (string)base.GetValue(AutoCompleteComboBox.SelectedContentProperty);
			}
			set
			{
				base.SetValue(AutoCompleteComboBox.SelectedContentProperty, value);
			}
		}

		/// <summary>
		/// Mirrors SelectedContent into selectedText, so text equal to the new value no longer
		/// starts a search in ShouldSearch.
		/// </summary>
		private static void OnSelectedContentChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			AutoCompleteComboBox comboBox = null;
			try
			{
				comboBox = (AutoCompleteComboBox)sender;
				comboBox.selectedText = (string)e.NewValue;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				comboBox = null;
			}
		}

		public string WatermarkText
		{
			get
			{
				return (string)base.GetValue(AutoCompleteComboBox.WatermarkTextProperty);
			}
			set
			{
				base.SetValue(AutoCompleteComboBox.WatermarkTextProperty, value);
			}
		}

		private static void OnWatermarkTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			AutoCompleteComboBox comboBox = null;
			try
			{
				comboBox = (AutoCompleteComboBox)sender;
				comboBox.watermarkText = (string)e.NewValue;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				comboBox = null;
			}
		}

		public int GetSearchStartIndex()
		{
			return this.searchStartIndex;
		}

		public void SetSearchStartIndex(int value)
		{
			this.searchStartIndex = value;
		}

		public int GetDropDownLimit()
		{
			return this.dropDownLimit;
		}

		public void SetDropDownLimit(int value)
		{
			this.dropDownLimit = value;
		}

		public int GetMinimumLength()
		{
			return this.minimumLength;
		}

		public void SetMinimumLength(int value)
		{
			this.minimumLength = value;
		}

		public bool IsMatchingEnabled()
		{
			return this.matchingEnabled;
		}

		public void SetMatchingEnabled(bool value)
		{
			this.matchingEnabled = value;
		}

		/// <summary>
		/// Returns null before a template is applied or when the template has no part of that name;
		/// the handlers below use the result without a null check, so they rely on the part
		/// existing once events arrive.
		/// </summary>
		protected TextBox EditableTextBox()
		{
			return base.GetTemplateChild("PART_EditableTextBox") as TextBox;
		}

		/// <summary>
		/// Reads the display text by reflection, so DisplayMemberPath must name a public property
		/// of the item's type, not a dotted path, whose value is non-null. With no selection (-1)
		/// the result is empty.
		/// </summary>
		public string GetSelectedText()
		{
			if (base.SelectedIndex == -1)
			{
				return string.Empty;
			}
			return base.SelectedItem.GetType().GetProperty(base.DisplayMemberPath).GetValue(base.SelectedItem, null).ToString();
		}

		public bool IsAutoCompleteEnabled()
		{
			return this.autoCompleteEnabled;
		}

		public void SetAutoCompleteEnabled(bool value)
		{
			this.autoCompleteEnabled = value;
		}

		/// <summary>
		/// Unless suppressLostFocus is set, closes the drop-down, replaces typed text with the
		/// selected item's display text or empty, and puts the caret at 0 so the start shows. The
		/// finally block clears the flag, so each raise skips exactly one call.
		/// </summary>
		private void ComboBox_LostFocus(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!this.suppressLostFocus)
				{
					this.isTyping = false;
					base.IsDropDownOpen = false;
					if (base.SelectedIndex == -1)
					{
						base.Text = string.Empty;
					}
					else
					{
						base.Text = this.GetSelectedText();
					}
					try
					{
						this.EditableTextBox().CaretIndex = 0;
					}
					catch (Exception ex)
					{
						Trace.WriteLine(ex);
					}
				}
			}
			catch (Exception ex2)
			{
				Trace.WriteLine(ex2);
			}
			finally
			{
				this.suppressLostFocus = false;
			}
		}

		/// <summary>
		/// The first added item's SelectedDisplayValue becomes selectedText, so when that text
		/// lands in the box ShouldSearch treats it as already chosen; items that are not
		/// SelectionModel make the cast throw, which is traced.
		/// </summary>
		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if (e.AddedItems.Count > 0)
				{
					SelectionModel suggestionItem = (SelectionModel)e.AddedItems[0];
					this.selectedText = suggestionItem.SelectedDisplayValue;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		public override void OnApplyTemplate()
		{
			try
			{
				base.OnApplyTemplate();
				if (this.EditableTextBox() != null)
				{
					this.EditableTextBox().PreviewKeyDown += this.TextBox_PreviewKeyDown;
					this.EditableTextBox().TextChanged += this.TextBox_TextChanged;
					this.EditableTextBox().MouseLeftButtonDown += this.TextBox_MouseLeftButtonDown;
					this.EditableTextBox().LostFocus += this.TextBox_LostFocus;
					if (!string.IsNullOrEmpty(this.watermarkText))
					{
						this.EditableTextBox().Text = this.watermarkText;
					}
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// Raising the flag makes the next ComboBox_LostFocus call skip its reset of Text; a
			// blank box then shows the watermark again.
			this.suppressLostFocus = true;
			if (this.EditableTextBox().Text.Trim().Length <= 0)
			{
				this.EditableTextBox().Text = this.watermarkText;
			}
		}

		private void TextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.suppressLostFocus = true;
			// Clicking clears the text when it is blank or is the watermark, matched without regard
			// to case; typed text stays.
			if (this.EditableTextBox().Text.Trim().Length <= 0 || string.Equals(this.EditableTextBox().Text, this.watermarkText, StringComparison.CurrentCultureIgnoreCase))
			{
				this.EditableTextBox().Text = "";
			}
		}

		private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Only key presses mark the change as typing, and TextChanged clears the mark again.
			// Text set in code leaves isTyping false, so no search starts from it.
			this.isTyping = true;
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				// Example with minimumLength 3: typing "abcd" passes ShouldSearch and queues
				// ShowMatchingSuggestions, while "abc" is rejected because the check is length <=
				// 3. Clearing by keys empties ItemsSource and the selection; a blank set from code
				// queues ShowAllSuggestions. With autocomplete off, blank typed text takes the
				// matching branch.
				if (this.ShouldSearch())
				{
					if (this.IsAutoCompleteEnabled() && string.IsNullOrEmpty(this.EditableTextBox().Text.Trim()))
					{
						if (!this.isTyping)
						{
							// ApplicationIdle defers the work until the current text change and
							// pending input are processed, so the Show methods read the text as it
							// then stands.
							base.Dispatcher.BeginInvoke(new Action(this.ShowAllSuggestions), DispatcherPriority.ApplicationIdle, new object[0]);
						}
						else
						{
							base.ItemsSource = null;
							this.SelectedContent = string.Empty;
							this.selectedText = string.Empty;
						}
					}
					else if (this.isTyping)
					{
						base.Dispatcher.BeginInvoke(new Action(this.ShowMatchingSuggestions), DispatcherPriority.ApplicationIdle, new object[0]);
					}
				}
				// Cleared even when ShouldSearch says no, so a rejected keystroke does not leave
				// the mark set for a later change made in code.
				this.isTyping = false;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Blank text always allows a search, so TextChanged can reach its blank branch. Otherwise
		/// the untrimmed length must exceed minimumLength and the text must differ, ignoring case,
		/// from selectedText and the watermark. If anything throws, the answer is true.
		/// </summary>
		private bool ShouldSearch()
		{
			try
			{
				if (string.IsNullOrEmpty(this.EditableTextBox().Text.Trim()))
				{
					return true;
				}
				if (this.EditableTextBox().Text.Length <= this.GetMinimumLength())
				{
					return false;
				}
				this.selectedText = (this.selectedText ?? "");
				if (this.EditableTextBox().Text.ToLower() == this.selectedText.ToLower())
				{
					return false;
				}
				if (!string.IsNullOrEmpty(this.watermarkText) && this.EditableTextBox().Text.ToLower() == this.watermarkText.ToLower())
				{
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
			}
			return true;
		}

		/// <summary>
		/// Snapshots SelectedContent before reassigning ItemsSource, then writes the snapshot back
		/// to Text with the caret at its end.
		/// </summary>
		private void ShowAllSuggestions()
		{
			SelectedTextEventArgs selectedTextEventArgs = new SelectedTextEventArgs(this.SelectedContent);
			base.ItemsSource = this.AutoCompleteItems;
			base.Text = selectedTextEventArgs.GetText();
			this.EditableTextBox().CaretIndex = selectedTextEventArgs.GetText().Length;
		}

		/// <summary>
		/// Copies Text into SelectedContent, whose callback also sets selectedText, so later
		/// TextChanged events for the same text fail ShouldSearch. ItemsSource is then reset to the
		/// full list, the captured text restored with the caret at its end, and the drop-down
		/// opened.
		/// </summary>
		private void ShowMatchingSuggestions()
		{
			SelectedTextEventArgs selectedTextEventArgs = new SelectedTextEventArgs(base.Text);
			this.SelectedContent = selectedTextEventArgs.GetText();
			base.ItemsSource = this.AutoCompleteItems;
			base.Text = selectedTextEventArgs.GetText();
			this.EditableTextBox().CaretIndex = selectedTextEventArgs.GetText().Length;
			if (!base.IsDropDownOpen)
			{
				base.IsDropDownOpen = true;
			}
		}

		public static DependencyProperty AutoCompleteItemsProperty = DependencyProperty.Register("AutoCompleteItems", typeof(ObservableCollection<SelectionModel>), typeof(AutoCompleteComboBox), new UIPropertyMetadata(new ObservableCollection<SelectionModel>(), new PropertyChangedCallback(AutoCompleteComboBox.OnAutoCompleteItemsChanged)));

		public static DependencyProperty SelectedContentProperty = DependencyProperty.Register("SelectedContent", typeof(string), typeof(AutoCompleteComboBox), new UIPropertyMetadata("", new PropertyChangedCallback(AutoCompleteComboBox.OnSelectedContentChanged)));

		public static DependencyProperty WatermarkTextProperty = DependencyProperty.Register("WatermarkText", typeof(string), typeof(AutoCompleteComboBox), new UIPropertyMetadata("", new PropertyChangedCallback(AutoCompleteComboBox.OnWatermarkTextChanged)));

		private bool suppressLostFocus;

		private bool matchingEnabled;

		private bool isTyping;

		private int dropDownLimit = 20;

		private bool autoCompleteEnabled = true;

		private string selectedText = "";

		private string watermarkText = "";

		private int searchStartIndex = 1;

		/// <summary>
		/// ShouldSearch needs the text to be longer than this, so the default of 3 means at least 4
		/// characters.
		/// </summary>
		private int minimumLength = 3;

		public sealed partial class SelectedTextEventArgs : EventArgs
		{
			public SelectedTextEventArgs(string text)
			{
				this.text = text;
			}

			public string GetText()
			{
				return this.text;
			}

			private string text;

			private IEnumerable items;

			private bool handled;
		}
	}
}
