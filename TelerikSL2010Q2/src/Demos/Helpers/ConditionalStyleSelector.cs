using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace TelerikSL2010Q2.Demos.Helpers
{
    /// <summary>
    /// Picks a Style for a row or cell by matching the converter's result against each rule's Value
    /// in list order; the first match wins.
    /// </summary>
    public class ConditionalStyleSelector : StyleSelector
    {
        private List<ConditionalStyleRule> _Rules;
        private IValueConverter _ConditionConverter;

        /// <summary>
        /// ConditionConverter must be set before use; if it is null this throws a
        /// NullReferenceException.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Take our item and convert it into a value using the converter
            object value = ConditionConverter.Convert(item, null, null, null);

            // using any sort of logic, find the matching Style in our rules
            foreach (ConditionalStyleRule rule in Rules)
            {
                // Rule Values declared as sys:Boolean in XAML compare equal to the converter's
                // boxed bool.
                if (object.Equals(rule.Value, value))
                {
                    return rule.Style;
                }
            }

            // if we didn't find any matching Styles, do whatever we normally would do (likely nothing).
            return base.SelectStyle(item, container);
        }


        /// <summary>
        /// Read-only and created on first read so XAML can add rules to the list without assigning
        /// one.
        /// </summary>
        public List<ConditionalStyleRule> Rules
        {
            get
            {
                if (_Rules == null)
                {
                    _Rules = new List<ConditionalStyleRule>();
                }
                return _Rules;
            }
        }

        public IValueConverter ConditionConverter
        {
            get { return _ConditionConverter; }
            set { _ConditionConverter = value; }
        }
    }

    public class ConditionalStyleRule
    {
        private object _Value;
        private Style _Style;

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public Style Style
        {
            get { return _Style; }
            set { _Style = value; }
        }
    }
}
