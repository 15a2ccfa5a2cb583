/*
 * Provides static events for proxy setup, status updates, start and initialization signals, and
 * error reports. Each On method forwards its arguments to subscribers only when one is attached
 * and otherwise does nothing; the class keeps no instance state.
 */
namespace AlriFen.Events
{
    using AlriFen.Extension;
    using System;
    using System.Net;

    public class SystemEvents
    {
        public static event ArrangeAuthonticationEventHandler ArrangeAuthontication;

        /// <summary>
        /// Handlers receive the same WebProxy reference the caller passed, so changes they make to
        /// it are visible to the caller afterwards.
        /// </summary>
        public static void OnArrangeAuthontication(Object _wc, WebProxy _wp)
        {
            if (SystemEvents.ArrangeAuthontication != null)
                SystemEvents.ArrangeAuthontication(_wc, _wp);
        }

        public static event SetStatusEventHandler SetStatus;

        public static void OnSetStatus(Object sender, SetStatusEventArgs e)
        {
            if (SystemEvents.SetStatus != null)
                SystemEvents.SetStatus(sender, e);
        }

        public static event EventHandler AlriFenStarted;

        /// <summary>
        /// Raises with both sender and EventArgs null, as OnAlriFenInitialized also does, so
        /// handlers must not dereference e.
        /// </summary>
        public static void OnAlriFenStarted()
        {
            if (SystemEvents.AlriFenStarted != null)
                SystemEvents.AlriFenStarted(null, null);
        }

        public static event EventHandler AlriFenInitialized;

        public static void OnAlriFenInitialized()
        {
            if (SystemEvents.AlriFenInitialized != null)
                SystemEvents.AlriFenInitialized(null, null);
        }

        public static event ErrorRaisedEventHandler ErrorRaised;

        public static void OnErrorRaised(Object sender, ErrornousEventArgs e)
        {
            if (SystemEvents.ErrorRaised != null)
                SystemEvents.ErrorRaised(sender, e);
        }
    }
}
