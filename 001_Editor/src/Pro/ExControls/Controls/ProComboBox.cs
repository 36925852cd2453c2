/*
 * A templated selector that keeps its own list copy of ItemsSource and keeps SelectedItem and
 * SelectedIndex in step through property-changed callbacks. Assigning ItemsSource copies its
 * current items into _itemSource. Setting SelectedItem looks up the item's position in that copy,
 * and setting SelectedIndex reads the item at that position back. The two callbacks feed each
 * other; when the item is in the list, the second write stores the value already held, so the
 * exchange ends after one round. IsDropDownOpen and SelectedText are plain stored properties with
 * no callback logic here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.Controls
{
    public class ProComboBox : Control
    {
        /// <summary>
        /// Snapshot of ItemsSource, taken when that property is assigned, and null until a non-null
        /// source arrives. Items added to or removed from the source collection later are not
        /// copied, because the callback runs only when the property value itself is replaced.
        /// </summary>
        public List<object> _itemSource = null;

        static ProComboBox()
        {
            ItemsSourceProperty =
                DependencyProperty.Register("ItemsSource",
                typeof(IEnumerable),
                typeof(ProComboBox),
                new PropertyMetadata(null,new PropertyChangedCallback(ProComboBox.OnItemSourceChanged))
                );

            SelectedItemProperty =
                DependencyProperty.Register("SelectedItem",
                typeof(object),
                typeof(ProComboBox),
                new PropertyMetadata(null,new PropertyChangedCallback(ProComboBox.OnSelectedItemChanged))
                );

            SelectedIndexProperty =
                DependencyProperty.Register("SelectedIndex",
                typeof(int),
                typeof(ProComboBox),
                new PropertyMetadata(-1, new PropertyChangedCallback(ProComboBox.OnSelectedIndexChanged))
                );

            IsDropDownOpenProperty =
                DependencyProperty.Register("IsDropDownOpen",
                typeof(bool),
                typeof(ProComboBox),
                new PropertyMetadata(false)
                );

            SelectedTextProperty =
                DependencyProperty.Register("SelectedText",
                typeof(string),
                typeof(ProComboBox),
                new PropertyMetadata("")
                );

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProComboBox), new FrameworkPropertyMetadata(typeof(ProComboBox)));
        }

        public static readonly System.Windows.DependencyProperty ItemsSourceProperty;

        public static readonly System.Windows.DependencyProperty SelectedItemProperty;

        public static readonly System.Windows.DependencyProperty SelectedIndexProperty;

        public static readonly System.Windows.DependencyProperty IsDropDownOpenProperty;

        public static readonly System.Windows.DependencyProperty SelectedTextProperty;

        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        public object SelectedItem
        {
            get
            {
                return GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)GetValue(SelectedIndexProperty);
            }
            set
            {
                this.SetValue(SelectedIndexProperty, value);
            }
        }

        public bool IsDropDownOpen
        {
            get
            {
                return (bool)GetValue(IsDropDownOpenProperty);
            }
            set
            {
                this.SetValue(IsDropDownOpenProperty, value);
            }
        }

        public string SelectedText
        {
            get
            {
                return (string)GetValue(SelectedTextProperty);
            }
            set
            {
                this.SetValue(SelectedTextProperty, value);
            }
        }

        /// <summary>
        /// A null ItemsSource leaves the previous snapshot in place. Otherwise the existing list is
        /// cleared and refilled, so the same List instance persists. SelectedItem and SelectedIndex
        /// are not recomputed here, so a selection made against the old items keeps its old index.
        /// </summary>
        public static void OnItemSourceChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ProComboBox;
            if (comboBox.ItemsSource != null)
            {
                if (comboBox._itemSource == null)
                {
                    comboBox._itemSource = new List<object>();
                }
                else
                {
                    comboBox._itemSource.Clear();
                }
                foreach (var item in comboBox.ItemsSource)
                {
                    comboBox._itemSource.Add(item);
                }
            }
        }

        public static void OnSelectedItemChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ProComboBox;
            // IndexOf returns the position of the first equal item, or -1 if there is none; with
            // no snapshot the index is -1. Example: with items [a, b, c], setting SelectedItem to
            // b gives SelectedIndex 1. Its callback writes b back to SelectedItem, an unchanged
            // value, which ends the round trip.
            comboBox.SelectedIndex = comboBox._itemSource != null ? comboBox._itemSource.IndexOf(comboBox.SelectedItem) : -1;
        }

        public static void OnSelectedIndexChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ProComboBox;
            // Only an index inside the snapshot updates SelectedItem. An index of -1, or 5 with
            // three items, leaves SelectedItem as it was, so the two properties then disagree.
            if (comboBox._itemSource != null && comboBox.SelectedIndex>=0 && comboBox.SelectedIndex < comboBox._itemSource.Count)
            {
                comboBox.SelectedItem = comboBox._itemSource[comboBox.SelectedIndex];
            }
        }
    }
}
