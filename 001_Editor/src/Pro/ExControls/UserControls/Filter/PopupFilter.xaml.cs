/*
 * Shows a column-filter popup beside a toggle button and turns the user's choice into a callback.
 * Popup picks a placement, builds a new filter control for the given FilterEnum, hooks its cancel
 * and confirm buttons, and opens the popup. Closing the popup by any route unchecks the button. On
 * confirm, the popup closes, the control matching Filter_Current_Enum yields items and a
 * FilterSign, and these go to Sure_Delegate with the column and display names. FilterItemSource
 * and FilterSignSource are read only when a control is built, so set them before calling Popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.ComponentModel;
using Pro.ExControls.Controls;

namespace Pro.ExControls.UserControls.Filter
{
	public class PopupFilter
	{
		/// <summary>
		/// Receives column name, sign, items, filter kind and display name on confirm; when null,
		/// confirm only closes the popup.
		/// </summary>
		public FilterDelegate Sure_Delegate;
		private System.Windows.Controls.Primitives.ToggleButton _Btn;
		private string _ColumnName;
		private DigitFilter _DigitFilterControl;
		private DateFilter _DateFilterControl;
		private EnumFilter _EnumFilterControl;
		private EditStateFilter _EditStateFilterControl;
		private string _DisplayName;
		private SdtPopup _Popup;
		private QualityFilter _QualityFilterControl;
		private RadioFilter _RadioFilterControl;
		private TextFilter _TextFilterControl;
		private TipFilter _TipFilterControl;
		/// <summary>
		/// Set by Popup and read on confirm to choose which filter control the items come from.
		/// </summary>
		private FilterEnum _Filter_Current_Enum;

		private ObservableCollection<FilterItem> _FilterItemSource;
		private ObservableCollection<FilterSign> _FilterSignSource;

		private List<string> _FilterStr_List;

		public PopupFilter()
		{
			// One popup is created here and reused by every Popup call; only its Child is
			// replaced, so the Closed handler is attached once.
			_Popup = new SdtPopup();
			_Popup.StaysOpen = true;
			_Popup.Closed += new EventHandler(this._Popup_Closed);
		}

		public FilterEnum Filter_Current_Enum
		{
			get { return _Filter_Current_Enum; }
			set { this._Filter_Current_Enum = value; }
		}

		public ObservableCollection<FilterItem> FilterItemSource
		{
			get { return _FilterItemSource; }
			set { _FilterItemSource = value; }
		}
		public ObservableCollection<FilterSign> FilterSignSource
		{
			get { return _FilterSignSource; }
			set { _FilterSignSource = value; }
		}

		public List<string> FilterStr_List
		{
			get { return _FilterStr_List; }
			set { _FilterStr_List = value; }
		}


		public void Popup(string ColumnName, string DisplayName, ToggleButton Btn,
			FilterEnum FEnum,
			int DecimalDigits = 2 
			,bool IsRight = false
			)
		{
			this.Filter_Current_Enum = FEnum;
			this._ColumnName = ColumnName;
			this._DisplayName = DisplayName;
			// With StaysOpen false, a click outside closes the popup, which raises Closed and
			// unchecks the button.
			_Popup.StaysOpen = false;
			
			// The button stays checked while the popup is open; _Popup_Closed clears it.
			Btn.IsChecked = true;
			_Popup.PlacementTarget = Btn;
			_Popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
			_Popup.VerticalOffset = 3;
			// IsRight opens the popup to the left of the button, shifted 15 to the right;
			// otherwise it opens to the right, shifted 15 to the left, so it overlaps the button's
			// edge either way.
			if (IsRight)
			{
				_Popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;
				_Popup.HorizontalOffset = 15;
			}
			else
			{
				_Popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
				_Popup.HorizontalOffset = -15;
			}
			// Each call builds a fresh control, and the buttons are wired only on that control. A
			// FilterEnum value with no case here leaves the previous Child in the popup.
			switch (FEnum)
			{
				case FilterEnum.DigitFilter:
					this._DigitFilterControl = new DigitFilter();
					_DigitFilterControl.NumberDecimalDigits = DecimalDigits;
					// The title shows the button's DataContext, whatever object that is.
					_DigitFilterControl.Label_Title.Content = Btn.DataContext;
					_DigitFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_DigitFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._DigitFilterControl;
					break;
				case FilterEnum.EnumFilter:
					this._EnumFilterControl = new EnumFilter();
					this._EnumFilterControl.EnumSource = _FilterItemSource;
					_EnumFilterControl.Label_Title.Content = Btn.DataContext;
					_EnumFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_EnumFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._EnumFilterControl;
					break;
				case FilterEnum.TextFilter:
					this._TextFilterControl = new TextFilter();
					this._TextFilterControl.SignSource = this._FilterSignSource;
					_TextFilterControl.Label_Title.Content = Btn.DataContext;
					_TextFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_TextFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._TextFilterControl;
					break;
				case FilterEnum.RadioFilter:
					this._RadioFilterControl = new RadioFilter();
					_RadioFilterControl.Label_Title.Content = Btn.DataContext;
					_RadioFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_RadioFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._RadioFilterControl;
					break;
				case FilterEnum.DateFilter:
					this._DateFilterControl = new DateFilter();
					_DateFilterControl.Label_Title.Content = Btn.DataContext;
					_DateFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_DateFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._DateFilterControl;
					break;
				case FilterEnum.QualityFilter:
					this._QualityFilterControl = new QualityFilter();
					_QualityFilterControl.Label_Title.Content = Btn.DataContext;
					_QualityFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_QualityFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._QualityFilterControl;
					break;
				case FilterEnum.TipFilter:
					this._TipFilterControl = new TipFilter();
					// The tip control has only a Close button, and it is wired to cancel, so this
					// kind never reaches the confirm handler.
					this._TipFilterControl.Button_Close.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					this._Popup.Child = this._TipFilterControl;
					break;

				case FilterEnum.EditStateFilter:
					this._EditStateFilterControl = new EditStateFilter();
					this._EditStateFilterControl.EnumSource = _FilterItemSource;
					_EditStateFilterControl.Label_Title.Content = Btn.DataContext;
					_EditStateFilterControl.Button_Cancel.Click += new RoutedEventHandler(_Popup_Button_Cancel_Click);
					_EditStateFilterControl.Button_Sure.Click += new RoutedEventHandler(_Popup_Button_Sure_Click);
					this._Popup.Child = this._EditStateFilterControl;
					break;
			}
			// Opened last, after Child and placement are set.
			_Popup.IsOpen = true;
		}

		/// <summary>
		/// Runs on every close, whether it comes from cancel, confirm or a click outside. It
		/// unchecks the button the popup was placed against.
		/// </summary>
		private void _Popup_Closed(object sender, EventArgs e)
		{
					((ToggleButton) _Popup.PlacementTarget).IsChecked = false ;
		}
		/// <summary>
		/// Closes the popup without calling Sure_Delegate.
		/// </summary>
		void _Popup_Button_Cancel_Click(object sender, EventArgs e)
		{
			if (this._Popup != null)
			{
				this._Popup.IsOpen = false;
			}
		}
		/// <summary>
		/// Sign starts as Contain and ItemList starts empty. A kind with no case below, such as
		/// RadioFilter or TipFilter, therefore sends Contain with an empty list. The popup is
		/// closed even when no delegate is set.
		/// </summary>
		void _Popup_Button_Sure_Click(object sender, EventArgs e)
		{
			FilterSign Sign = FilterSign.Contain;
			List<FilterItem> ItemList = new List<FilterItem>();
			if (this._Popup != null)
			{
				this._Popup.IsOpen = false;
			}
			if (Sure_Delegate != null)
			{
				switch (Filter_Current_Enum)
				{
						
					case FilterEnum.DigitFilter:
						if (this._DigitFilterControl != null)
						{
							ItemList = this._DigitFilterControl.GetFilterDouble();
							// The first two entries are read as lower and upper bounds. A null
							// lower bound gives LesserEqual, and a null upper bound gives
							// GreaterEqual. For example, [null, 5] becomes LesserEqual, [3, null]
							// becomes GreaterEqual, and [3, 5] becomes BetweenAnd. A list shorter
							// than two also gives BetweenAnd.
							if (ItemList.Count >= 2)
							{
								if (ItemList[0] == null)
								{
									Sign = FilterSign.LesserEqual;
								}
								else
									if (ItemList[1] == null)
									{
										Sign = FilterSign.GreaterEqual;
									}
									else
									{
										Sign = FilterSign.BetweenAnd;
									}
							}
							else
							{
								Sign = FilterSign.BetweenAnd;
							}
						}
						break;
					case FilterEnum.EditStateFilter:
						// Unlike the other cases, there is no null check here. These two cases
						// rely on Popup having built the control for the current kind.
						ItemList = this._EditStateFilterControl.GetSelectedList();
						Sign = FilterSign.Contain;
						break;
					case FilterEnum.EnumFilter:
						ItemList = this._EnumFilterControl.GetSelectedList();
						Sign = FilterSign.Contain;
						break;
					case FilterEnum.TextFilter:
						if (this._TextFilterControl != null)
						{
							ItemList = this._TextFilterControl.GetFilterString();
							// The sign is whatever the user picked in the text control's combo
							// box.
							Sign = this._TextFilterControl.GetFilterSign();
						}
						break;
					case FilterEnum.DateFilter:
						if (this._DateFilterControl != null)
						{
							ItemList = this._DateFilterControl.GetFilterDate();
							Sign = FilterSign.BetweenAnd;
						}
						break;
					case FilterEnum.QualityFilter:
						if (this._QualityFilterControl != null)
						{
							ItemList = this._QualityFilterControl.GetSelectedList();
							Sign = FilterSign.Contain;
						}
						break;

				}
				// Called once per confirm with the items from the control that matches the current
				// kind.
				this.Sure_Delegate(this._ColumnName, Sign, ItemList, this.Filter_Current_Enum ,_DisplayName);
			}
		}


	}
}
