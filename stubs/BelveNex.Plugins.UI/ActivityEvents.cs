// Stand-in for the host automation product's SDK, which can't be had here.
using System;

namespace BelveNex.Plugins.UI
{
    /// <summary>Handles the host's switch of a pane to an activity.</summary>
    public delegate void ActivityChangedEventHandler(object sender, ActivityChangedEventArgs args);

    /// <summary>Handles the host's switch of a pane away from its activity.</summary>
    public delegate void ActivityChangingEventHandler(object sender, ActivityChangingEventArgs args);

    /// <summary>Handles the host's check of a pane before its settings are accepted.</summary>
    public delegate void ActivityValidateEventHandler(object sender, ActivityValidateEventArgs args);

    /// <summary>The activity a pane now shows: its parameter and the binder loaded from it.</summary>
    public class ActivityChangedEventArgs : EventArgs
    {
        public ActivityChangedEventArgs(AmlParam parameters, object binder)
        {
            Parameters = parameters;
            Binder = binder;
        }

        public AmlParam Parameters { get; }

        /// <summary>The activity's binder, already loaded from <see cref="Parameters"/> by the host.</summary>
        public object Binder { get; }
    }

    /// <summary>The activity a pane is leaving: the parameter its settings are to be saved into.</summary>
    public class ActivityChangingEventArgs : EventArgs
    {
        public ActivityChangingEventArgs(AmlParam parameters)
        {
            Parameters = parameters;
        }

        public AmlParam Parameters { get; }
    }

    /// <summary>A pane's answer to whether its settings may be accepted.</summary>
    public class ActivityValidateEventArgs : EventArgs
    {
        public bool IsValid { get; set; } = true;
    }
}
