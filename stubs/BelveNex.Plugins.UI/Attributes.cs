// Stand-in for the host automation product's SDK, which can't be had here.
using System;

namespace BelveNex.Plugins.UI
{
    /// <summary>Marks a pane as the editor of an activity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityPresentationAttribute : Attribute
    {
        /// <summary>The activity the pane edits.</summary>
        public Type Presents { get; set; }

        /// <summary>Whether the pane takes the activity's binder as its DataContext when the activity changes.</summary>
        public bool AutowireBinder { get; set; }
    }

    /// <summary>Marks a class as the presentation of an action.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ActionPresentationAttribute : Attribute
    {
        /// <summary>The action presented.</summary>
        public Type Presents { get; set; }
    }

    /// <summary>Names the kind of user interface a plug-in's presentation uses.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginPresentationAttribute : Attribute
    {
        public Type Ui { get; set; }
    }

    /// <summary>Names the plug-in a presentation belongs to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public Type DefinedBy { get; set; }
    }
}
