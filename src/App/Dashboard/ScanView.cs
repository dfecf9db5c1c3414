using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace App.Dashboard
{
	public sealed partial class ScanView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
	{
		private TranslateTransform securityTransform1;

		private DoubleAnimationUsingPath securityPathX1;

		private DoubleAnimationUsingPath securityPathY1;

		private TranslateTransform securityTransform2;

		private DoubleAnimationUsingPath securityPathX2;

		private DoubleAnimationUsingPath securityPathY2;

		private TranslateTransform securityTransform3;

		private DoubleAnimationUsingPath securityPathX3;

		private DoubleAnimationUsingPath securityPathY3;

		private TranslateTransform securityTransform4;

		private DoubleAnimationUsingPath securityPathX4;

		private DoubleAnimationUsingPath securityPathY4;

		private TranslateTransform diskTransform1;

		private DoubleAnimationUsingPath diskPathX1;

		private DoubleAnimationUsingPath diskPathY1;

		private TranslateTransform diskTransform2;

		private DoubleAnimationUsingPath diskPathX2;

		private DoubleAnimationUsingPath diskPathY2;

		private TranslateTransform diskTransform3;

		private DoubleAnimationUsingPath diskPathX3;

		private DoubleAnimationUsingPath diskPathY3;

		private TranslateTransform diskTransform4;

		private DoubleAnimationUsingPath diskPathX4;

		private DoubleAnimationUsingPath diskPathY4;

		private TranslateTransform systemTransform1;

		private DoubleAnimationUsingPath systemPathX1;

		private DoubleAnimationUsingPath systemPathY1;

		private TranslateTransform systemTransform2;

		private DoubleAnimationUsingPath systemPathX2;

		private DoubleAnimationUsingPath systemPathY2;

		private TranslateTransform systemTransform3;

		private DoubleAnimationUsingPath systemPathX3;

		private DoubleAnimationUsingPath systemPathY3;

		private TranslateTransform systemTransform4;

		private DoubleAnimationUsingPath systemPathX4;

		private DoubleAnimationUsingPath systemPathY4;

		private TranslateTransform webTransform1;

		private DoubleAnimationUsingPath webPathX1;

		private DoubleAnimationUsingPath webPathY1;

		private TranslateTransform webTransform2;

		private DoubleAnimationUsingPath webPathX2;

		private DoubleAnimationUsingPath webPathY2;

		private TranslateTransform webTransform3;

		private DoubleAnimationUsingPath webPathX3;

		private DoubleAnimationUsingPath webPathY3;

		private TranslateTransform webTransform4;

		private DoubleAnimationUsingPath webPathX4;

		private DoubleAnimationUsingPath webPathY4;

		internal System.Windows.Controls.Grid StageGrid;

		internal System.Windows.Controls.Grid SectionGrid;

		internal System.Windows.Controls.Button ActionButton;

		internal System.Windows.Controls.Grid DetailGrid;

		internal System.Windows.Controls.Border LeftBorder;

		internal System.Windows.Controls.Border RightBorder;

		internal System.Windows.Controls.Grid IconGrid;

		internal System.Windows.Controls.Border IconBorder;

		internal System.Windows.Controls.Grid SecurityPanelGrid;

		internal System.Windows.Controls.Grid DiskSpeedupPanelGrid;

		internal System.Windows.Controls.Grid SystemSpeedupPanelGrid;

		internal System.Windows.Controls.Grid WebProtectionPanelGrid;

		internal System.Windows.Controls.Border SecurityBorder;

		internal System.Windows.Controls.Grid LabelGrid;

		internal System.Windows.Controls.Border ProgressBorder;

		internal System.Windows.Controls.Border FrameBorder;

		private bool _contentLoaded;

		private volatile bool isActive = true;

		/// <summary>
		/// The storyboards of the sections' label slots
		/// </summary>
        private Storyboard securityStoryboard1 = new Storyboard();

		private Storyboard securityStoryboard2 = new Storyboard();

		private Storyboard securityStoryboard3 = new Storyboard();

		private Storyboard securityStoryboard4 = new Storyboard();

		private List<AnimationStep> securitySteps = new List<AnimationStep>();

		private Storyboard diskStoryboard1 = new Storyboard();

		private Storyboard diskStoryboard2 = new Storyboard();

		private Storyboard diskStoryboard3 = new Storyboard();

		private Storyboard diskStoryboard4 = new Storyboard();

		private List<AnimationStep> diskSteps = new List<AnimationStep>();

		private Storyboard systemStoryboard1 = new Storyboard();

		private Storyboard systemStoryboard2 = new Storyboard();

		private Storyboard systemStoryboard3 = new Storyboard();

		private Storyboard systemStoryboard4 = new Storyboard();

		private List<AnimationStep> systemSteps = new List<AnimationStep>();

		private Storyboard webStoryboard1 = new Storyboard();

		private Storyboard webStoryboard2 = new Storyboard();

		private Storyboard webStoryboard3 = new Storyboard();

		private Storyboard webStoryboard4 = new Storyboard();

		private List<AnimationStep> webSteps = new List<AnimationStep>();

		public ScanView()
		{
			try
			{
				this.InitializeComponent();
				NameScope.SetNameScope(this, new NameScope());
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|ucScaning|", ex);
			}
		}

        /// <summary>
        /// Sets up the path animations of the section's four label slots
        /// </summary>
		public void SetSectionAnimations(ElraRo.Base.eSuperSections wgeSection)
		{
			try
			{
				switch ( wgeSection)
				{
                    case ElraRo.Base.eSuperSections.Security:
						ConfigureAnimation(ref securityTransform1, ref securityPathX1, ref securityPathY1, ref securityStoryboard1, 1, wgeSection);
						ConfigureAnimation(ref securityTransform2, ref securityPathX2, ref securityPathY2, ref securityStoryboard2, 2, wgeSection);
						ConfigureAnimation(ref securityTransform3, ref securityPathX3, ref securityPathY3, ref securityStoryboard3, 3, wgeSection);
						ConfigureAnimation(ref securityTransform4, ref securityPathX4, ref securityPathY4, ref securityStoryboard4, 4, wgeSection);
						securitySteps.Clear();
						securitySteps.Add(new AnimationStep(1, false));
						securitySteps.Add(new AnimationStep(2, false));
						securitySteps.Add(new AnimationStep(3, false));
						securitySteps.Add(new AnimationStep(4, false));
						break;
                    case ElraRo.Base.eSuperSections.DiskSpeedup:
						ConfigureAnimation(ref diskTransform1, ref diskPathX1, ref diskPathY1, ref diskStoryboard1, 1, wgeSection);
						ConfigureAnimation(ref diskTransform2, ref diskPathX2, ref diskPathY2, ref diskStoryboard2, 2, wgeSection);
						ConfigureAnimation(ref diskTransform3, ref diskPathX3, ref diskPathY3, ref diskStoryboard3, 3, wgeSection);
						ConfigureAnimation(ref diskTransform4, ref diskPathX4, ref diskPathY4, ref diskStoryboard4, 4, wgeSection);
						diskSteps.Clear();
						diskSteps.Add(new AnimationStep(1, false));
						diskSteps.Add(new AnimationStep(2, false));
						diskSteps.Add(new AnimationStep(3, false));
						diskSteps.Add(new AnimationStep(4, false));
						break;
                    case ElraRo.Base.eSuperSections.SystemSpeedup:
						ConfigureAnimation(ref systemTransform1, ref systemPathX1, ref systemPathY1, ref systemStoryboard1, 1, wgeSection);
						ConfigureAnimation(ref systemTransform2, ref systemPathX2, ref systemPathY2, ref systemStoryboard2, 2, wgeSection);
						ConfigureAnimation(ref systemTransform3, ref systemPathX3, ref systemPathY3, ref systemStoryboard3, 3, wgeSection);
						ConfigureAnimation(ref systemTransform4, ref systemPathX4, ref systemPathY4, ref systemStoryboard4, 4, wgeSection);
						systemSteps.Clear();
						systemSteps.Add(new AnimationStep(1, false));
						systemSteps.Add(new AnimationStep(2, false));
						systemSteps.Add(new AnimationStep(3, false));
						systemSteps.Add(new AnimationStep(4, false));
						break;
                    case ElraRo.Base.eSuperSections.WebProtection:
						ConfigureAnimation(ref webTransform1, ref webPathX1, ref webPathY1, ref webStoryboard1, 1, wgeSection);
						ConfigureAnimation(ref webTransform2, ref webPathX2, ref webPathY2, ref webStoryboard2, 2, wgeSection);
						ConfigureAnimation(ref webTransform3, ref webPathX3, ref webPathY3, ref webStoryboard3, 3, wgeSection);
						ConfigureAnimation(ref webTransform4, ref webPathX4, ref webPathY4, ref webStoryboard4, 4, wgeSection);
						webSteps.Clear();
						webSteps.Add(new AnimationStep(1, false));
						webSteps.Add(new AnimationStep(2, false));
						webSteps.Add(new AnimationStep(3, false));
						webSteps.Add(new AnimationStep(4, false));
						break;
					case ElraRo.Base.eSuperSections.None:
					break;
				}
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|SetAnimationObjects|", ex);
			}
		}

		private void OnStoryboardCompleted(object sender, System.EventArgs e)
		{
			ItemContext context = new ItemContext();
			context.sender = sender;
			try
			{
				AnimationStep step1 = securitySteps.FirstOrDefault(new Func<AnimationStep, bool>(context.IsCompletedStep));
				if (step1 != null)
				{
					step1.SetInUse(false);
					if (StageGrid.Children.IndexOf(step1.GetElement()) > -1)
					{
						StageGrid.Children.Remove(step1.GetElement());
					}
				}
				else
				{
					AnimationStep step2 = diskSteps.FirstOrDefault(new Func<AnimationStep, bool>(context.IsCompletedStep));
					if (step2 != null)
					{
						step2.SetInUse(false);
						if (StageGrid.Children.IndexOf(step2.GetElement()) > -1)
						{
							StageGrid.Children.Remove(step2.GetElement());
						}
					}
					else
					{
						AnimationStep step3 = systemSteps.FirstOrDefault(new Func<AnimationStep, bool>(context.IsCompletedStep));
						if (step3 != null)
						{
							step3.SetInUse(false);
							if (StageGrid.Children.IndexOf(step3.GetElement()) > -1)
							{
								StageGrid.Children.Remove(step3.GetElement());
							}
						}
						else
						{
							AnimationStep step4 = webSteps.FirstOrDefault(new Func<AnimationStep, bool>(context.IsCompletedStep));
							if (step4 != null)
							{
								step4.SetInUse(false);
								if (StageGrid.Children.IndexOf(step4.GetElement()) > -1)
								{
									StageGrid.Children.Remove(step4.GetElement());
								}
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|pathAnimationStoryboard_Completed|", ex);
			}
		}

		private void OnRoutedEvent(object sender, RoutedEventArgs e)
		{
		}

		private void Translate(System.Windows.UIElement element, double x, double y)
		{
			try
			{
				element.RenderTransform = new TranslateTransform(x, y);
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|Translate|", ex);
			}
		}

		public void RemoveElementsNamed(string sectionLabelContent)
		{
			NameFilterContext context = new NameFilterContext();
			context.elementName = sectionLabelContent;
			context.owner = this;
			try
			{
				System.Collections.Generic.List<System.Windows.FrameworkElement> list = StageGrid.Children.OfType<System.Windows.FrameworkElement>().Where(new Func<System.Windows.FrameworkElement, bool>(context.IsSectionLabel)).ToList();
				if (list != null)
				{
					list.All(new Func<System.Windows.FrameworkElement, bool>(RemoveFromStage));
				}
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|SetAllAnimationSettings|", ex);
			}
		}

		private void ConfigureAnimation(ref TranslateTransform translateTransform, ref DoubleAnimationUsingPath pathX, ref DoubleAnimationUsingPath pathY, ref Storyboard storyBoard, int i, ElraRo.Base.eSuperSections superSection)
		{
			try
			{
				RemoveElementsNamed(null);
				pathX = (pathY = null);
				translateTransform = null;
				storyBoard = null;
				string transformName = "AnimatedTranslateTransformLbl" + i + superSection;
				object existing = StageGrid.FindName(transformName);
				if (existing != null)
				{
					translateTransform = (existing as TranslateTransform);
				}
				else
				{
					translateTransform = new TranslateTransform();
					StageGrid.RegisterName(transformName, translateTransform);
				}
				pathX = (base.FindResource(string.Format("daX{0}_{1}", i, superSection)) as DoubleAnimationUsingPath);
				pathY = (base.FindResource(string.Format("daY{0}_{1}", i, superSection)) as DoubleAnimationUsingPath);
				pathY.Duration = (pathX.Duration = (Duration)TimeSpan.FromSeconds(3.0));
				switch ( i)
				{
					case 1:
						pathX.SpeedRatio = (pathY.SpeedRatio = 1.0);
						break;
					case 2:
						pathX.SpeedRatio = (pathY.SpeedRatio = 0.75);
						break;
					case 3:
						pathX.SpeedRatio = (pathY.SpeedRatio = 0.5);
						break;
					case 4:
						pathX.SpeedRatio = (pathY.SpeedRatio = 1.25);
						break;
				}
				pathX.AccelerationRatio = 0.6;
				pathX.DecelerationRatio = 0.4;
				pathY.AccelerationRatio = 0.6;
				pathY.DecelerationRatio = 0.4;
				Storyboard.SetTargetName(pathX, transformName);
				Storyboard.SetTargetProperty(pathX, new System.Windows.PropertyPath(TranslateTransform.XProperty));
				Storyboard.SetTargetName(pathY, transformName);
				Storyboard.SetTargetProperty(pathY, new System.Windows.PropertyPath(TranslateTransform.YProperty));
				storyBoard = new Storyboard();
				storyBoard.Name = "sboard" + i + superSection;
				storyBoard.Completed -= new System.EventHandler(OnStoryboardCompleted);
                storyBoard.Completed += new EventHandler(OnStoryboardCompleted);
                storyBoard.Children.Add(pathX);
				storyBoard.Children.Add(pathY);
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|SetAllAnimationSettings|", ex);
			}
		}

		public void AddStatusLabel(object sectionLabelContent, ElraRo.Base.eSuperSections superSec)
		{
			try
			{
				LabelContext context = new LabelContext();
				context.isCancelled = false;
				DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new Action(context.ReadStopRequested));
				if (!context.isCancelled)
				{
					context.label = new System.Windows.Controls.Label();
					string text = Regex.Replace(sectionLabelContent.ToString(), "[^0-9A-Za-z .]", ".");
					context.label.Name = "myLabel" + superSec.ToString() + text.Replace(' ', '_').Replace('.', '_');
					TranslateTransform translateTransform = null;
					context.storyboard = null;
					if (!TryGetSectionTarget(ref translateTransform, ref context.storyboard, context.label, superSec))
					{
					}
					else
					{
						context.label.Content = string.Empty;
						context.label.Content = sectionLabelContent;
						context.label.HorizontalAlignment =  HorizontalAlignment.Left;
						context.label.Foreground = new BrushConverter().ConvertFrom("#FB7000") as SolidColorBrush;
						context.label.FontWeight = FontWeights.Bold;
						context.label.RenderTransform = translateTransform;
						StageGrid.Children.Add(context.label);
						context.label.Loaded += new RoutedEventHandler(context.OnLabelLoaded);
					}
				}
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|SetLabelAnimation|", ex);
			}
		}

		public bool TryGetSectionTarget(ref TranslateTransform translateTransform, ref Storyboard storyboard, System.Windows.UIElement element, ElraRo.Base.eSuperSections superSec)
		{
			bool result = false;
			try
			{
				AnimationStep step = null;
				switch ( superSec)
				{
                    case ElraRo.Base.eSuperSections.Security:
                        step = securitySteps.FirstOrDefault(x => !x.IsInUse());
                        break;
                    case ElraRo.Base.eSuperSections.DiskSpeedup:
                        step = diskSteps.FirstOrDefault(x => !x.IsInUse());
                        break;
                    case ElraRo.Base.eSuperSections.SystemSpeedup:
                        step = systemSteps.FirstOrDefault(x => !x.IsInUse());
                        break;
                    case ElraRo.Base.eSuperSections.WebProtection:
                        step = webSteps.FirstOrDefault(x => !x.IsInUse());
                        break;
                    case ElraRo.Base.eSuperSections.None:
                    break;
				}
				if (step != null)
				{
					switch ( step.GetSlotNumber())
					{
						case 1:
							switch ( superSec)
							{
								case ElraRo.Base.eSuperSections.None:
								break;
                                case ElraRo.Base.eSuperSections.Security:
									translateTransform = securityTransform1;
									storyboard = securityStoryboard1;
									break;
                                case ElraRo.Base.eSuperSections.DiskSpeedup:
									translateTransform = diskTransform1;
									storyboard = diskStoryboard1;
									break;
                                case ElraRo.Base.eSuperSections.SystemSpeedup:
									translateTransform = systemTransform1;
									storyboard = systemStoryboard1;
									break;
                                case ElraRo.Base.eSuperSections.WebProtection:
									translateTransform = webTransform1;
									storyboard = webStoryboard1;
									break;
							}
							break;
						case 2:
							switch ( superSec)
							{
								case ElraRo.Base.eSuperSections.None:
								break;
                                case ElraRo.Base.eSuperSections.Security:
									translateTransform = securityTransform2;
									storyboard = securityStoryboard2;
									break;
                                case ElraRo.Base.eSuperSections.DiskSpeedup:
									translateTransform = diskTransform2;
									storyboard = diskStoryboard2;
									break;
                                case ElraRo.Base.eSuperSections.SystemSpeedup:
									translateTransform = systemTransform2;
									storyboard = systemStoryboard2;
									break;
                                case ElraRo.Base.eSuperSections.WebProtection:
									translateTransform = webTransform2;
									storyboard = webStoryboard2;
									break;
							}
							break;
						case 3:
							switch ( superSec)
							{
								case ElraRo.Base.eSuperSections.None:
								break;
                                case ElraRo.Base.eSuperSections.Security:
									translateTransform = securityTransform3;
									storyboard = securityStoryboard3;
									break;
                                case ElraRo.Base.eSuperSections.DiskSpeedup:
									translateTransform = diskTransform3;
									storyboard = diskStoryboard3;
									break;
                                case ElraRo.Base.eSuperSections.SystemSpeedup:
									translateTransform = systemTransform3;
									storyboard = systemStoryboard3;
									break;
                                case ElraRo.Base.eSuperSections.WebProtection:
									translateTransform = webTransform3;
									storyboard = webStoryboard3;
									break;
							}
							break;
						case 4:
							switch ( superSec)
							{
								case ElraRo.Base.eSuperSections.None:
								break;
                                case ElraRo.Base.eSuperSections.Security:
									translateTransform = securityTransform4;
									storyboard = securityStoryboard4;
									break;
                                case ElraRo.Base.eSuperSections.DiskSpeedup:
									translateTransform = diskTransform4;
									storyboard = diskStoryboard4;
									break;
                                case ElraRo.Base.eSuperSections.SystemSpeedup:
									translateTransform = systemTransform4;
									storyboard = systemStoryboard4;
									break;
                                case ElraRo.Base.eSuperSections.WebProtection:
									translateTransform = webTransform4;
									storyboard = webStoryboard4;
									break;
							}
							break;
						default:
							translateTransform = securityTransform1;
							storyboard = securityStoryboard1;
							break;
					}
					step.SetInUse(true);
					step.SetStoryboardName(storyboard.Name);
					step.SetElement(element);
					result = true;
					return result;
				}
			}
			catch (System.Exception ex)
			{
				AppLogger.Log.Write("ucScaning|GetTransformAndStoryBoard|", ex);
			}
			return result;
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			System.Uri resourceLocator = new System.Uri("/prirador;component/views/uc/ucscan.xaml", System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocator);
			// The XAML has no x:Class (this is its one InitializeComponent), so its named elements are connected here.
			string[] names = { "StageGrid", "SectionGrid", "ActionButton", "DetailGrid", "LeftBorder", "RightBorder", "IconGrid", "IconBorder", "SecurityPanelGrid", "DiskSpeedupPanelGrid", "SystemSpeedupPanelGrid", "WebProtectionPanelGrid", "SecurityBorder", "LabelGrid", "ProgressBorder", "FrameBorder" };
			for (int i = 0; i < names.Length; i++)
			{
				((System.Windows.Markup.IComponentConnector)this).Connect(i + 1, base.FindName(names[i]));
			}
		}

		[System.Diagnostics.DebuggerNonUserCode, System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler)
		{
			return System.Delegate.CreateDelegate(delegateType, this, handler);
		}

		[System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), System.Diagnostics.DebuggerNonUserCode]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
		{
			switch ( connectionId)
			{
				case 1:
					StageGrid = (System.Windows.Controls.Grid)target;
					return;
				case 2:
					SectionGrid = (System.Windows.Controls.Grid)target;
					return;
				case 3:
					ActionButton = (System.Windows.Controls.Button)target;
					return;
				case 4:
					DetailGrid = (System.Windows.Controls.Grid)target;
					return;
				case 5:
					LeftBorder = (System.Windows.Controls.Border)target;
					return;
				case 6:
					RightBorder = (System.Windows.Controls.Border)target;
					return;
				case 7:
					IconGrid = (System.Windows.Controls.Grid)target;
					return;
				case 8:
					IconBorder = (System.Windows.Controls.Border)target;
					return;
				case 9:
					SecurityPanelGrid = (System.Windows.Controls.Grid)target;
					return;
				case 10:
					DiskSpeedupPanelGrid = (System.Windows.Controls.Grid)target;
					return;
				case 11:
					SystemSpeedupPanelGrid = (System.Windows.Controls.Grid)target;
					return;
				case 12:
					WebProtectionPanelGrid = (System.Windows.Controls.Grid)target;
					return;
				case 13:
					SecurityBorder = (System.Windows.Controls.Border)target;
					return;
				case 14:
					LabelGrid = (System.Windows.Controls.Grid)target;
					return;
				case 15:
					ProgressBorder = (System.Windows.Controls.Border)target;
					return;
				case 16:
					FrameBorder = (System.Windows.Controls.Border)target;
					return;
			}
			_contentLoaded = true;
		}

		private bool RemoveFromStage(System.Windows.FrameworkElement element)
		{
			if (StageGrid.Children.IndexOf(element) > -1)
			{
				StageGrid.Children.Remove(element);
			}
			return true;
		}

		private sealed partial class LabelContext
		{
			public bool isCancelled;

			public System.Windows.Controls.Label label;

			public Storyboard storyboard;

			/// <summary>
			/// No new label once the scan is stopped.
			/// </summary>
			public void ReadStopRequested()
			{
				isCancelled = AppContext.StopRequested;
			}

			/// <summary>
			/// The label is on the stage: its slot's path animation starts.
			/// </summary>
			public void OnLabelLoaded(object sender, RoutedEventArgs e)
			{
				storyboard.Begin(label);
			}
		}

		private sealed partial class ItemContext
		{
			public object sender;

			/// <summary>
			/// The step whose storyboard has just completed.
			/// </summary>
			public bool IsCompletedStep(AnimationStep step)
			{
				return step.IsInUse() && step.StoryboardName == ((Clock)sender).Timeline.Name;
			}
		}

		private sealed partial class NameFilterContext
		{
			public ScanView owner;

			public string elementName;

			/// <summary>
			/// A section label on the stage (all of them when no name is given).
			/// </summary>
			public bool IsSectionLabel(System.Windows.FrameworkElement element)
			{
				return element is System.Windows.Controls.Label && (elementName == null || element.Name == elementName);
			}
		}

		private sealed partial class AnimationStep
		{
			private int slotNumber;

			private bool isInUse;

			private string storyboardName;

			private UIElement element;

			public AnimationStep(int slot, bool inUse)
			{
				SetSlotNumber(slot);
				SetInUse(inUse);
			}

			public string StoryboardName { get { return storyboardName; } }

			public int GetSlotNumber()
			{
				return slotNumber;
			}

			public void SetSlotNumber(int slot)
			{
				slotNumber = slot;
			}

			public void SetInUse(bool inUse)
			{
				isInUse = inUse;
			}

			public void SetStoryboardName(string name)
			{
				storyboardName = name;
			}

			public void SetElement(UIElement element)
			{
				this.element = element;
			}

			public bool IsInUse()
			{
				return isInUse;
			}

			public UIElement GetElement()
			{
				return element;
			}
		}
	}
}
