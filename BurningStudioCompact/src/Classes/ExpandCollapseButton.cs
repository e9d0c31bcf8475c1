/*
 * A button with a bool dependency property, IsCollapsed, which defaults to true and which styles,
 * triggers and bindings can read or set.
 */
using System.Windows;
using System.Windows.Controls;

namespace BurningStudioCompact.Classes
{
	class ExpandCollapseButton : Button
	{

		public static readonly DependencyProperty IsCollapsedProperty =
	DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(ExpandCollapseButton), new
	PropertyMetadata(true));

		public bool IsCollapsed
		{
			get { return (bool)GetValue(IsCollapsedProperty); }
			set { SetValue(IsCollapsedProperty, value); }
		}

	}
}
