using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace BelveNex.Plugins.SharePoint.Binders
{
    /// <summary>
    /// Holds an activity's settings for its pane. Every public property with a getter and a setter is
    /// one value of the activity's parameter, under its own name; a get-only list property is one list
    /// of rows, each row the public properties of its item. [XmlIgnore] keeps a property out.
    /// A property that changes, set by Load or in code, tells the controls bound to it: the build weaves
    /// the notification into every property of the binders (PropertyChanged.Fody).
    /// </summary>
    public abstract class ActivityBinder : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Reads the binder's values from the parameter; values the parameter lacks stay as they are.</summary>
        public virtual void Load(AmlParam param, object pane)
        {
            foreach (PropertyInfo property in Saved(GetType()))
            {
                if (IsList(property))
                {
                    IList<IDictionary<string, string>> rows = param.GetItems(property.Name);
                    if (rows == null) continue;
                    IList list = (IList)property.GetValue(this);
                    Type itemType = ItemType(property);
                    list.Clear();
                    foreach (IDictionary<string, string> row in rows)
                        list.Add(Read(itemType, row));
                }
                else
                {
                    string text = param.GetValue(property.Name);
                    if (text != null) property.SetValue(this, Parse(property.PropertyType, text));
                }
            }
        }

        /// <summary>Writes the binder's values into the parameter.</summary>
        public virtual void Save(AmlParam param, object pane)
        {
            foreach (PropertyInfo property in Saved(GetType()))
            {
                object value = property.GetValue(this);
                if (IsList(property))
                    param.SetItems(property.Name, ((IEnumerable)value).Cast<object>().Select(Write));
                else
                    param.SetValue(property.Name, Format(value));
            }
        }

        private static IEnumerable<PropertyInfo> Saved(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(XmlIgnoreAttribute), true)
                    && (IsList(p) || (p.CanWrite && p.GetSetMethod() != null)));
        }

        private static bool IsList(PropertyInfo property)
        {
            return property.PropertyType != typeof(string) && typeof(IList).IsAssignableFrom(property.PropertyType);
        }

        private static Type ItemType(PropertyInfo property)
        {
            return property.PropertyType.GetInterfaces().Concat(new[] { property.PropertyType })
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(i => i.GetGenericArguments()[0]).FirstOrDefault() ?? typeof(string);
        }

        private static object Read(Type itemType, IDictionary<string, string> row)
        {
            object item = Activator.CreateInstance(itemType);
            foreach (PropertyInfo property in itemType.GetProperties().Where(p => p.CanWrite))
                if (row.TryGetValue(property.Name, out string text))
                    property.SetValue(item, Parse(property.PropertyType, text));
            return item;
        }

        private static IDictionary<string, string> Write(object item)
        {
            return item.GetType().GetProperties().Where(p => p.CanRead && p.CanWrite)
                .ToDictionary(p => p.Name, p => Format(p.GetValue(item)));
        }

        private static object Parse(Type type, string text)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string) || target == typeof(object)) return text;
            if (text.Length == 0 && target != type) return null;
            if (target.IsEnum) return Enum.Parse(target, text, true);
            return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
        }

        private static string Format(object value)
        {
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
