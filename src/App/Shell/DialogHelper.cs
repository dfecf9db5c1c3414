/*
 * Keeps at most one slider control in the main window's SliderHost and moves it with a 300 ms
 * vertical TranslateTransform. openSlider and IsSliderOpen are shared state, set through
 * SetOpenSlider or ShowSlider. IsSliderClosing is true while a close animation runs. Opening a
 * different control first removes the one already open from the host.
 */
namespace App.Dashboard
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Shows the slider pages (UserControls) over the main window's pages, in its SliderHost,
    /// sliding in or out as the DialogAction says; one slider is open at a time.
    /// </summary>
    public static class DialogHelper
    {
        public enum DialogAction
        {
            None,
            AnimationUp,
            AnimationDown,
            InstallationView,
            CloseApplication
        }

        private static UserControl openSlider;

        /// <summary>
        /// Cleared at the start of a close, before any animation ends, so it reads false while the
        /// slider is still sliding out.
        /// </summary>
        public static bool IsSliderOpen { get; private set; }

        public static bool IsSliderClosing { get; private set; }

        public static UserControl GetOpenSlider()
        {
            return openSlider;
        }

        public static void SetOpenSlider(UserControl control)
        {
            openSlider = control;
            IsSliderOpen = control != null;
        }

        /// <summary>
        /// Shows the control as the open slider, or with close set takes it away.
        /// </summary>
        public static void ShowSlider(UserControl control, bool close = false, DialogAction action = DialogAction.None, object param = null, bool animate = false)
        {
            Panel host = ((VaultMainWindow)MainApplication.StartupWindow).SliderHost;
            if (control == null)
            {
                return;
            }
            if (close)
            {
                IsSliderOpen = false;
                if (openSlider == control)
                {
                    openSlider = null;
                }
                if (!animate)
                {
                    host.Children.Remove(control);
                    return;
                }
                // AnimationUp slides out upward, to minus the host's height; any other action
                // slides down. The control stays in the host until the animation completes.
                IsSliderClosing = true;
                Slide(control, 0, action == DialogAction.AnimationUp ? -host.ActualHeight : host.ActualHeight, delegate
                {
                    // If the same control was opened again during the slide, it is openSlider once
                    // more and must stay in the host.
                    if (openSlider != control)
                    {
                        host.Children.Remove(control);
                    }
                    IsSliderClosing = false;
                });
                return;
            }
            if (openSlider != null && openSlider != control)
            {
                host.Children.Remove(openSlider);
            }
            if (!host.Children.Contains(control))
            {
                host.Children.Add(control);
                // The background is set only when the control is first added to the host.
                control.Background = SystemColors.WindowBrush;
            }
            SetOpenSlider(control);
            if (animate && action != DialogAction.None)
            {
                // Opening with AnimationUp slides in from the host's height down to 0, and other
                // actions slide in from above. Without animation, any earlier transform is
                // cleared, so a control left offset by a past close shows in place.
                Slide(control, action == DialogAction.AnimationUp ? host.ActualHeight : -host.ActualHeight, 0, null);
            }
            else
            {
                control.RenderTransform = null;
            }
        }

        private static void Slide(UIElement control, double from, double to, EventHandler done)
        {
            TranslateTransform transform = new TranslateTransform(0, from);
            control.RenderTransform = transform;
            DoubleAnimation animation = new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(300));
            if (done != null)
            {
                animation.Completed += done;
            }
            transform.BeginAnimation(TranslateTransform.YProperty, animation);
        }
    }
}
