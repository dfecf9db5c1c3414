/*
 * Scrolls a text block endlessly across a canvas by animating one Canvas attached property with a
 * repeating DoubleAnimation whose end points come from the measured sizes of text and canvas. Mode
 * and seconds per pass sit in fields and must be set before Loaded, because OnLoaded reads the Tag
 * as a line count and then builds the animation from those fields. Assigning AnimatedItemList
 * replaces the text, forces layout and reruns OnLoaded, so the animation is rebuilt for the new
 * size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Linq;
using System.Collections.Generic;

namespace App.Dashboard
{
	public sealed partial class MarqueeTextControl : UserControl
	{
		private AnimationMode animationMode;
		private double animationDuration;
		/// <summary>
		/// Read from Tag in OnLoaded before ApplyMode runs, so the animation sees the current value.
		/// </summary>
		private int visibleLineCount;
		/// <summary>
		/// Static, so one list is shared by all instances; each non-empty AnimatedItemList
		/// assignment replaces it with a copy.
		/// </summary>
		private static List<string> cachedItems = new List<string>();
		/// <summary>
		/// Defaults to null; the callback runs when a different list is assigned, not when items
		/// are added to the same list.
		/// </summary>
		public static DependencyProperty AnimatedItemListProperty =  DependencyProperty.Register("AnimatedItemList", typeof(List<string>), typeof(MarqueeTextControl), new UIPropertyMetadata(null, new PropertyChangedCallback(OnAnimatedItemListChanged)));

		public MarqueeTextControl()
		{
			try
			{
				InitializeComponent();
				// Copies the size known at this point; a size the parent sets on the control
				// afterwards is not copied to the canvas.
				this.HostCanvas.Height = this.Height;
				this.HostCanvas.Width = this.Width;
				this.Loaded += this.OnLoaded;
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		public AnimationMode GetAnimationMode()
		{
			return this.animationMode;
		}

		public void SetAnimationMode(AnimationMode mode)
		{
			this.animationMode = mode;
		}

		/// <summary>
		/// A mode matching none of the four branches starts nothing and leaves any running
		/// animation as it is.
		/// </summary>
		public void ApplyMode(AnimationMode mode)
		{
			try
			{
				if(mode == AnimationMode.LeftToRight)
				{
					this.AnimateLeftToRight();
				}
				else if(mode == AnimationMode.RightToLeft)
				{
					this.AnimateRightToLeft();
				}
				else if(mode == AnimationMode.TopToBottom)
				{
					this.AnimateTopToBottom();
				}
				else if(mode == AnimationMode.BottomToTop)
				{
					this.AnimateBottomToTop();
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		private void AnimateLeftToRight()
		{
			try
			{
				this.MarqueeText.Margin = new Thickness(10.0, 0.0, 10.0, 0.0);
				DoubleAnimation doubleAnimation = new DoubleAnimation();
				// Left runs from minus the text width to the canvas width, so with text 200 wide
				// on a 500-wide canvas it goes from -200 to 500; both sizes come from the last
				// layout pass, which is why the item-list callback calls UpdateLayout first.
				doubleAnimation.From = new double?(-this.MarqueeText.ActualWidth);
				doubleAnimation.To = new double?(this.HostCanvas.ActualWidth);
				this.MarqueeText.TextAlignment = TextAlignment.Center;
				doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
				doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(this.animationDuration));
				// BeginAnimation replaces any animation already running on this property, so
				// rebuilding does not stack animations.
				this.MarqueeText.BeginAnimation(Canvas.LeftProperty, doubleAnimation);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		private void AnimateRightToLeft()
		{
			try
			{
				this.MarqueeText.Margin = new Thickness(10.0, 0.0, 10.0, 0.0);
				DoubleAnimation doubleAnimation = new DoubleAnimation();
				doubleAnimation.From = new double?(-this.MarqueeText.ActualWidth);
				doubleAnimation.To = new double?(this.HostCanvas.ActualWidth);
				this.MarqueeText.TextAlignment = TextAlignment.Center;
				doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
				doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(this.animationDuration));
				// Growing Canvas.Right moves the text leftward, so the same end points as
				// left-to-right give the opposite direction.
				this.MarqueeText.BeginAnimation(Canvas.RightProperty, doubleAnimation);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		private void AnimateTopToBottom()
		{
			try
			{
				this.MarqueeText.Margin = new Thickness(20.0, 0.0, 20.0, 0.0);
				DoubleAnimation doubleAnimation = new DoubleAnimation();
				doubleAnimation.From = new double?(-this.MarqueeText.ActualHeight);
				doubleAnimation.To = new double?(this.HostCanvas.ActualHeight);
				this.MarqueeText.TextAlignment = TextAlignment.Left;
				doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
				doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(this.animationDuration));
				this.MarqueeText.BeginAnimation(Canvas.TopProperty, doubleAnimation);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		private void AnimateBottomToTop()
		{
			try
			{
				this.MarqueeText.Margin = new Thickness(20.0, 0.0, 20.0, 0.0);
				DoubleAnimation doubleAnimation = new DoubleAnimation();
				if(this.visibleLineCount > 0)
				{
					List<string> lines = new List<string>(this.MarqueeText.Text.Split(new char[]
					  {
						'\n'
					  }));
					// With more lines than the Tag allows, e.g. Tag 3 and five lines on a 100-high
					// canvas, Bottom runs from -100 to 0, so the text rises until its bottom edge
					// meets the canvas bottom and then restarts.
					if(lines.Count > this.visibleLineCount)
					{
						doubleAnimation.From = new double?(-this.HostCanvas.ActualHeight);
						doubleAnimation.To = new double?(0.0);
					}
					else
					{
						// When the text fits, or the count is zero, the text rises from just below
						// the canvas until its bottom edge reaches the canvas top.
						doubleAnimation.From = new double?(-this.MarqueeText.ActualHeight);
						doubleAnimation.To = new double?(this.HostCanvas.ActualHeight);
					}
				}
				else
				{
					doubleAnimation.From = new double?(-this.MarqueeText.ActualHeight);
					doubleAnimation.To = new double?(this.HostCanvas.ActualHeight);
				}
				this.MarqueeText.TextAlignment = TextAlignment.Left;
				doubleAnimation.RepeatBehavior = RepeatBehavior.Forever;
				doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(this.animationDuration));
				this.MarqueeText.BeginAnimation(Canvas.BottomProperty, doubleAnimation);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
		}

		/// <summary>
		/// Rebuilds the text from AppLogger.MarqueeItems joined by newlines; the running animation
		/// is not restarted, so it keeps end points measured for the old text.
		/// </summary>
		public void RefreshText(string text)
		{
			this.MarqueeText.Inlines.Clear();
			this.MarqueeText.Inlines.Add(string.Join("\n", AppLogger.MarqueeItems.ToArray()));
		}
		public double GetAnimationDuration()
		{
			return this.animationDuration;
		}
		public void SetAnimationDuration(double seconds)
		{
			this.animationDuration = seconds;
		}
		public List<string> AnimatedItemList
		{
			get
			{
				return (List<string>)base.GetValue(MarqueeTextControl.AnimatedItemListProperty);
			}
			set
			{
				base.SetValue(MarqueeTextControl.AnimatedItemListProperty, value);
			}
		}
		private static void OnAnimatedItemListChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
		{
			MarqueeTextControl control = null;
			try
			{
				control = (MarqueeTextControl)dependencyObject;
				if(control.AnimatedItemList != null && control.AnimatedItemList.Count > 0)
				{
					MarqueeTextControl.cachedItems = new List<string>(control.AnimatedItemList);
					control.MarqueeText.Inlines.Clear();
					control.MarqueeText.Inlines.Add(string.Join("\n", control.AnimatedItemList.ToArray()));
					// Lays the new text out so its size is measured, then restarts the animation
					// for it by reusing the Loaded handler with null arguments.
					control.UpdateLayout();
					control.OnLoaded(null, null);
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
			finally
			{
				control = null;
			}
		}
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Convert.ToInt32 turns a null Tag into 0 and a Tag of "3" into 3; a non-numeric
				// Tag throws, is traced and leaves the previous count, and ApplyMode still runs
				// below.
				this.visibleLineCount = Convert.ToInt32(this.Tag);
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex);
			}
			this.ApplyMode(this.animationMode);
		}
	}
}
