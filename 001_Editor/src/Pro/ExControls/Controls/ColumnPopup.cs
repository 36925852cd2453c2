using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls
{
	/// <summary>
	/// A popup that closes when its window is deactivated, moved or clicked outside of it.
	/// </summary>
	public class ColumnPopup : Popup
	{
		public ColumnPopup()
		{
			this.Opened += new EventHandler(ColumnPopup_Opened);
			this.Closed += new EventHandler(ColumnPopup_Closed);
		}

		private void ColumnPopup_Closed(object sender, EventArgs e)
		{
			Window.GetWindow(this).Deactivated -= new EventHandler(ColumnPopup_Deactivated);
			Window.GetWindow(this).LocationChanged -= new EventHandler(ColumnPopup_LocationChanged);
			// A fresh delegate still removes the handler, since delegates compare by target and
			// method.
			Window.GetWindow(this).RemoveHandler(UIElement.PreviewMouseDownEvent, new RoutedEventHandler(
				ColumnPopup_MouseDown));
		}

		private void ColumnPopup_Opened(object sender, EventArgs e)
		{
			// Assumes the popup is inside a Window; GetWindow returns null otherwise and this
			// throws.
			Window.GetWindow(this).Deactivated += new EventHandler(ColumnPopup_Deactivated);
			Window.GetWindow(this).LocationChanged += new EventHandler(ColumnPopup_LocationChanged);
			// Preview events tunnel from the window first, so clicks reach this before child
			// controls can handle them.
			Window.GetWindow(this).AddHandler(UIElement.PreviewMouseDownEvent, new RoutedEventHandler(
				ColumnPopup_MouseDown));
		}

		private void ColumnPopup_MouseDown(object sender, EventArgs e)
		{
			// If the mouse is over the popup, the popup shouldn't be closed.
			if (!this.IsMouseOver)
			{
				this.IsOpen = false;
			}
		}

		private void ColumnPopup_LocationChanged(object sender, EventArgs e)
		{
			this.IsOpen = false;
		}

		private void ColumnPopup_Deactivated(object sender, EventArgs e)
		{
			this.IsOpen = false;
		}
	}
}
