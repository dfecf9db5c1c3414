/*
 * Draws a circular progress indicator as two elliptical arcs, a track and a bar, that both begin
 * at StartAngle. Render sizes the ellipse from the control's actual size minus the stroke and
 * converts Progress into a sweep within a fixed 310-degree track. It then uses PointOnArc to place
 * each arc's start and end points. Changes to stroke, start angle, progress, ActualWidth or
 * ActualHeight all call Render, and coercion clamps StartAngle and Progress before they arrive.
 */
namespace App.Dashboard
{
    using System;
    using AppContext = global::AppContext;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for ProgressCircle.xaml
    /// </summary>
    public sealed partial class ProgressCircle : UserControl
    {
        /// <summary>
        /// Results of the last Render, recomputed in full on every call.
        /// </summary>
        private double radiusX;
        private double radiusY;
        private Point center;
        private double progressAngle;
        private Point startPoint;
        private Point barEndPoint;
        private Point trackEndPoint;

        public ProgressCircle()
        {
            this.InitializeComponent();

            // Before layout, ActualWidth and ActualHeight are zero, so this call returns early.
            // The first real drawing happens when the size properties change.
            this.Render();
        }

        #region Dependency Properties

        public static readonly DependencyProperty TrackColorProperty = DependencyProperty.Register("TrackColor", typeof(Brush), typeof(ProgressCircle), new PropertyMetadata(Brushes.Gray));

        public static readonly DependencyProperty BarColorProperty = DependencyProperty.Register("BarColor", typeof(Brush), typeof(ProgressCircle), new PropertyMetadata(Brushes.Green));

        /// <summary>
        /// A thickness change re-renders because each radius shrinks by half the stroke. The
        /// default is 8.5.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ProgressCircle), new PropertyMetadata(8.5, OnStrokeThicknessChanged));

        public static readonly DependencyProperty StartAngleProperty =
            DependencyProperty.Register("StartAngle", typeof(double), typeof(ProgressCircle), new PropertyMetadata((double)0, OnStartAngleChanged, CoerceStartAngle));

        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(ProgressCircle), new PropertyMetadata((double)75, OnProgressChanged, CoerceProgress));

        private static void OnStrokeThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProgressCircle).Render();
        }

        private static void OnStartAngleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProgressCircle).Render();
        }

        /// <summary>
        /// Clamps StartAngle to the range 0 to 310, so start plus the 310-degree track never
        /// exceeds 620 and PointOnArc sees only non-negative angles. For example, -20 becomes 0 and
        /// 400 becomes 310.
        /// </summary>
        private static object CoerceStartAngle(DependencyObject d, object baseValue)
        {
            double value = (double)baseValue;
            return value < 0 ? 0d : value > 310 ? 310d : value;
        }

        private static void OnProgressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ProgressCircle).Render();
        }

        /// <summary>
        /// Clamps Progress to the range 0 to 100: 120 becomes 100 and -5 becomes 0.
        /// </summary>
        private static object CoerceProgress(DependencyObject d, object baseValue)
        {
            double value = (double)baseValue;
            return value < 0 ? 0d : value > 100 ? 100d : value;
        }

        #endregion
        #region Size Changes

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);


            // ActualWidth and ActualHeight have no change callback in this class, so they are
            // matched by name here to redraw after layout or resizing.
            if (e.Property.Name == "ActualHeight" || e.Property.Name == "ActualWidth")
            {
                this.Render();
            }
        }

        #endregion

        #region Coordinate Calculation

        /// <summary>
        /// Recalculate the track and bar arcs
        /// </summary>
        public void Render()
        {
            try
            {
                // Skips drawing when either size is zero, negative, infinite or NaN, since those
                // would give meaningless radii.
                if (double.IsNaN(this.ActualHeight) || double.IsInfinity(this.ActualHeight) || this.ActualHeight <= 0 || double.IsNaN(this.ActualWidth) || double.IsInfinity(this.ActualWidth) || this.ActualWidth <= 0)
                {
                    return;
                }

                // Half the stroke is taken off each radius so the whole stroke stays inside the
                // control. A 100 by 60 control with the default 8.5 stroke gives radii of 45.75
                // and 25.75 around the center (50, 30).
                this.radiusX = this.ActualWidth / 2 - this.StrokeThickness / 2;
                this.radiusY = this.ActualHeight / 2 - this.StrokeThickness / 2;
                this.center = new Point(this.ActualWidth / 2, this.ActualHeight / 2);


                // Progress maps onto the track's 310 degrees, for example 50 percent gives 155
                // degrees.
                this.progressAngle = this.Progress * 310 / 100;
                this.startPoint = PointOnArc(this.center, this.radiusX, this.radiusY, this.StartAngle);
                this.barEndPoint = PointOnArc(this.center, this.radiusX, this.radiusY, this.StartAngle + this.progressAngle);
                // The track always ends 310 degrees after the start, which leaves a 50-degree gap.
                this.trackEndPoint = PointOnArc(this.center, this.radiusX, this.radiusY, this.StartAngle + 310);

                // Both arcs start at the same point and share the radii, so the bar lies exactly
                // over the track.
                this.trackFigure.StartPoint = this.startPoint;
                this.trackArc.Point = this.trackEndPoint;
                this.trackArc.Size = new Size(this.radiusX, this.radiusY);

                this.barFigure.StartPoint = this.startPoint;
                this.barArc.Point = this.barEndPoint;
                this.barArc.Size = new Size(this.radiusX, this.radiusY);
                // WPF needs the large-arc flag whenever the sweep is over 180 degrees, otherwise
                // it draws the short way round; at 75 percent the sweep is 232.5 degrees.
                this.barArc.IsLargeArc = this.progressAngle > 180;

            }
            catch(Exception ex)
            {
                AppContext.Log.Write("ucProgressCircle|Render|", ex);
            }

        }

        /// <summary>
        /// Get Coordinates
        /// </summary>
        /// <param name="center">Base point</param>
        /// <param name="a">Horizontal semi-axis (radiusX)</param>
        /// <param name="b">Vertical semi-axis (radiusY)</param>
        /// <param name="angle">angle</param>
        /// <returns>Coordinate</returns>
        public static Point PointOnArc(Point center, double a, double b, double angle)
        {
            // Angle not exceeding 360
            angle %= 360;
            // Calculated coordinates can be limited to a quadrant, and the absolute value parameter
            double tan = Math.Abs(Math.Tan(angle * Math.PI / 180));

            // X-axis coordinate on the ellipse: x = √(a*a*b*b / (b*b+a*a*tan*tan))
            double x = Math.Sqrt(Math.Pow(a, 2) * Math.Pow(b, 2) /
                                 (Math.Pow(b, 2) + Math.Pow(a, 2) * Math.Pow(tan, 2)));
            // Multiplying by the tangent puts the point on the line from the center at the given
            // angle. With a = b = 45.75 and an angle of 0, tan is 0, so x = 45.75 and y = 0.
            double y = x * tan;

            // The absolute tangent yields only a first-quadrant offset, and the angle's range
            // picks the signs. Because screen y grows downward, angles run clockwise from the
            // right. For example, with center (50, 50), radii 45.75 and angle 135, x = y ≈ 32.35
            // and the result is about (17.65, 82.35), at the lower left.
            if (angle >= 0 && angle < 90)
            {
                return new Point(center.X + x, center.Y + y);
            }
            else if (angle >= 90 && angle < 180)
            {
                return new Point(center.X - x, center.Y + y);
            }
            else if (angle >= 180 && angle < 270)
            {
                return new Point(center.X - x, center.Y - y);
            }
            else
            {
                // Covers angles from 270 up to 360; an input of exactly 360 has already become 0
                // and lands in the first case.
                return new Point(center.X + x, center.Y - y);
            }
        }

        #endregion

        #region Dependency Attribute Setting

        /// <summary>
        /// Color used for tracks
        /// </summary>
        public Brush TrackColor
        {
            get { return (Brush)GetValue(TrackColorProperty); }
            set { SetValue(TrackColorProperty, value); }
        }

        /// <summary>
        /// Color used for the progress bar
        /// </summary>
        public Brush BarColor
        {
            get { return (Brush)GetValue(BarColorProperty); }
            set { SetValue(BarColorProperty, value); }
        }

        /// <summary>
        /// Progress bar line width
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Start Angle
        /// </summary>
        public double StartAngle
        {
            get { return (double)GetValue(StartAngleProperty); }
            set { SetValue(StartAngleProperty, value); }
        }

        /// <summary>
        /// progress value
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }
        #endregion
    }
}
