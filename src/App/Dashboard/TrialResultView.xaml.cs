/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content via
 * InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using ElraRo.Base;

namespace App.Dashboard
{
	public sealed partial class TrialResultView : UserControl
	{
		public TrialResultView()
		{
			this.InitializeComponent();
		}
	}
}
