// Stand-in for the host automation product's SDK (WPF-free part), which can't be had here.
using System;
using System.Reflection;

namespace BelveNex.Utilities.UI.Attributes
{
    /// <summary>How an enum member shows in lists: its label, and whether it is hidden.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMarkupAttribute : Attribute
    {
        public string Label { get; set; }
        public bool HideFromLists { get; set; }

        /// <summary>The label of an enum member: the attribute's label, else the member's name.</summary>
        public static string GetLabel(FieldInfo field, EnumMarkupAttribute attr)
        {
            return string.IsNullOrEmpty(attr?.Label) ? field.Name : attr.Label;
        }
    }
}
