using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Data;
using BelveNex.Utilities.UI.Attributes;
using System.Globalization;


namespace BelveNex.Plugins.SharePoint.UI.Converter
{
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "Exposed for ui only")]
    [ComVisible(false)]
    public class SortedEnumConverter : IValueConverter
    {
        #region Fields

        private IDictionary mDisplayValues;
        private IDictionary mReverseValues;

        #endregion Fields

        #region Constructors

        public SortedEnumConverter()
        {
        }

        public SortedEnumConverter(Type type)
        {
            Type = type;
        }

        #endregion Constructors

        #region Properties

        public Type Type { get; set; }
        public ReadOnlyCollection<KeyValuePair<object, string>> Items
        {
            get
            {
                // The lookups are rebuilt from Type on every read, so Type must be set before
                // Items is used; a null Type fails here.
                InitializeDisplayNames();
                var result = new List<KeyValuePair<object, string>>();
                foreach (DictionaryEntry entry in mDisplayValues)
                {
                    result.Add(new KeyValuePair<object, string>(entry.Key, (string)entry.Value));
                }

                // Items are ordered by label text with ordinal-culture CompareTo, not by enum
                // value; for example labels "Read", "Edit" come out as "Edit", "Read".
                result.Sort((firstPair, nextPair) => firstPair.Value.CompareTo(nextPair.Value));

                return result.AsReadOnly();
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Converts one data type to another for hardwire mapping.
        /// </summary>
        /// <param name="value">Parameter of defined type.</param>
        /// <param name="targetType">Target Type to conver.</param>
        /// <param name="parameter">Extra values needed for conversion.</param>
        /// <param name="culture">CultureType convert from.</param>
        /// <returns>Parameter after conversion.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Builds the lookups from Type when Items has not been read yet. A hidden value has no
            // entry, and the typed dictionary throws for a missing key.
            if (mDisplayValues == null) InitializeDisplayNames();
            return mDisplayValues[value];
        }

        /// <summary>
        /// Converts to given data type.
        /// </summary>
        /// <param name="value">Parameter of defined type.</param>
        /// <param name="targetType">Target Type to conver.</param>
        /// <param name="parameter">Extra values needed for conversion.</param>
        /// <param name="culture">CultureType convert from.</param>
        /// <returns>Parameter after conversion.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Looks up by exact label text, so a case or spacing difference finds no entry.
            if (mReverseValues == null) InitializeDisplayNames();
            return mReverseValues[value];
        }

        private void InitializeDisplayNames()
        {
            // Builds Dictionary<Type, string> at run time, so keys are boxed values of the enum
            // itself.
            Type dictionaryType = typeof (Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(Type, typeof (string));

            mDisplayValues = (IDictionary) Activator.CreateInstance(dictionaryType);
            mReverseValues = (IDictionary)Activator.CreateInstance(typeof (Dictionary<,>).GetGenericTypeDefinition().MakeGenericType(typeof (string), Type));


            FieldInfo[] fields = Type.GetFields(BindingFlags.Static | BindingFlags.Public);
            foreach (FieldInfo field in fields)
            {
                var customAttributes = (EnumMarkupAttribute[])field.GetCustomAttributes(typeof(EnumMarkupAttribute), false);
                EnumMarkupAttribute attribute = null;
                if(customAttributes != null && customAttributes.Length >0)
                    attribute = customAttributes[0];
                // Values marked HideFromLists are left out of both lookups, so they can be neither
                // shown nor converted back.
                if (attribute != null && attribute.HideFromLists)
                    continue;

                string label = attribute != null ? EnumMarkupAttribute.GetLabel(field, attribute) : null;
                var enumValue = field.GetValue(null);

                if (label == null)
                    label = enumValue.ToString();

                mDisplayValues.Add(enumValue, label);
                // Two fields with the same label make this Add throw, so labels must be unique
                // within the enum.
                mReverseValues.Add(label, enumValue);
            }
        }

        #endregion Methods
    }
}
