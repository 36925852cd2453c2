/*
 * Exposes a NumericUpDown to UI Automation as a spinner with the RangeValue pattern, reading and
 * writing through the owning control while converting its decimal values to and from the doubles
 * automation uses. Small and large change both report the control's Change.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;

namespace Pro.ExControls.Controls
{
	public class NumericUpDownAutomationPeer : FrameworkElementAutomationPeer, IRangeValueProvider
	{
		public NumericUpDownAutomationPeer(NumericUpDown control)
			: base(control)
		{
		}

		protected override string GetClassNameCore()
		{
			return "NumericUpDown";
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Spinner;
		}

		public override object GetPattern(PatternInterface patternInterface)
		{
			// Returning this makes the peer its own IRangeValueProvider; other patterns fall back
			// to the base peer.
			if (patternInterface == PatternInterface.RangeValue)
			{
				return this;
			}
			return base.GetPattern(patternInterface);
		}

		internal void NotifyValueChange(decimal a, decimal b)
		{
			// Passes a as the old value and b as the new one.
			base.RaisePropertyChangedEvent(RangeValuePatternIdentifiers.ValueProperty, (double)a, (double)b);
		}

		bool IRangeValueProvider.IsReadOnly
		{
			get
			{
				return !IsEnabled();
			}
		}

		double IRangeValueProvider.LargeChange
		{
			get
			{
				return (double)Control.Change;
			}
		}

		double IRangeValueProvider.Maximum
		{
			get
			{
				return (double)Control.Maximum;
			}
		}

		double IRangeValueProvider.Minimum
		{
			get
			{
				return (double)Control.Minimum;
			}
		}

		void IRangeValueProvider.SetValue(double value)
		{
			// A disabled control refuses writes, in line with IsReadOnly.
			if (!IsEnabled())
			{
				throw new ElementNotEnabledException();
			}
			// The cast throws OverflowException for NaN, infinities or values outside decimal's
			// range.
			decimal valueInDecimalRange = (decimal)value;
			// Bounds are inclusive: with Minimum 0 and Maximum 10, 10 is set but 10.5 throws.
			if (valueInDecimalRange < Control.Minimum || valueInDecimalRange > Control.Maximum)
			{
				throw new ArgumentOutOfRangeException("value");
			}
			Control.Value = valueInDecimalRange;
		}

		double IRangeValueProvider.SmallChange
		{
			get
			{
				return (double)Control.Change;
			}
		}

		double IRangeValueProvider.Value
		{
			get
			{
				return (double)Control.Value;
			}
		}

		private NumericUpDown Control
		{
			get
			{
				return (NumericUpDown)base.Owner;
			}
		}
	}
}
