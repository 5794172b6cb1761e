using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;

namespace TelerikSL2010Q2.Demos.Helpers
{
    /// <summary>
    /// Picks a DataTemplate by matching the converter's result against each rule's Value in list
    /// order.
    /// </summary>
    public class ConditionalTemplateSelector : DataTemplateSelector
    {
        private List<ConditionalDataTemplateRule> _Rules;
        private IValueConverter _ConditionConverter;

        /// <summary>
        /// ConditionConverter must be set before use; if it is null this throws a
        /// NullReferenceException.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Take our item and convert it into a value using the converter
            object value = ConditionConverter.Convert(item, null, null, null);

            // using any sort of logic, find the matching DataTemplate in our rules
            foreach (ConditionalDataTemplateRule rule in Rules)
            {
                // object.Equals compares boxed values by value, so a bool rule matches a converted
                // bool, and a null Value matches a null result.
                if (object.Equals(rule.Value, value))
                {
                    // The first matching rule wins, so for duplicate Values the earlier rule takes
                    // effect.
                    return rule.DataTemplate;
                }
            }

            // if we didn't find any matching DataTemplates, do whatever we normally would do (likely nothing).
            return base.SelectTemplate(item, container);
        }


        /// <summary>
        /// Read-only and created on first read so XAML can add rules to the list without assigning
        /// one.
        /// </summary>
        public List<ConditionalDataTemplateRule> Rules
        {
            get
            {
                if (_Rules == null)
                {
                    _Rules = new List<ConditionalDataTemplateRule>();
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

    public class ConditionalDataTemplateRule
    {
        private object _Value;
        private DataTemplate _DataTemplate;

        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public DataTemplate DataTemplate
        {
            get { return _DataTemplate; }
            set { _DataTemplate = value; }
        }
    }
}
