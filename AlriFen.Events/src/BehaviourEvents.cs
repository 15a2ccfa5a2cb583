/*
 * Holds static events that tell subscribers about behaviour changes, trailer and trailer
 * collection results, acquired links, images, paging and page loads. Each On method raises its
 * matching event only when at least one handler is attached, so calling it with no subscribers
 * does nothing. Because the events are static, subscribers are shared across the whole process and
 * stay referenced until they unsubscribe.
 */
using System;
using AlriFen.Extension;
using System.ComponentModel;

namespace AlriFen.Events
{
    public static class BehaviourEvents
    {

        public static event SelectedBehaviourChangedEventHandler SelectedBehaviourChanged;
        public static void OnSelectedBehaviourChanged(Object sender)
        {
            // A new EventArgs is created for each raise, so handlers get no data beyond the
            // sender.
            if (SelectedBehaviourChanged != null) SelectedBehaviourChanged(sender, new EventArgs());
        }

        public static event BehavioursChangedEventHandler BehavioursChanged;

        public static void OnBehavioursChanged(Object sender)
        {
            if (BehavioursChanged != null) BehavioursChanged(sender, new EventArgs());
        }

        public static event TrailerGotEventHandler TrailerGot;

        /// <summary>
        /// Neither the trailer nor the error is checked for null before being wrapped in
        /// TrailerGotEventArgs.
        /// </summary>
        public static void OnTrailerGot(IWebBehavior sender, ITrailer Trailer, Exception Error)
        {
            if (TrailerGot != null) TrailerGot(sender, new TrailerGotEventArgs(Trailer, Error));
        }

        public static event TrailerCollectionGotEventHandler TrailerCollectionGot;
        public static void OnTrailerCollectionGot(IWebBehavior sender, ITrailerCollection Trailers, Exception Error)
        {
            if (TrailerCollectionGot != null) TrailerCollectionGot(sender, new TrailerCollectionGotEventArgs(Trailers, Error));
        }

        public static event LinkAckquiredFromBehaviourEventHandler LinkAcquiredFromBehaviour;
        public static void OnLinkAcquiredFromBehaviour(LinkAckquiredFromBehaviourEventArgs e)
        {
            // Handlers of this event and of ImageGot always receive a null sender, so they must
            // take all context from the event arguments.
            if (LinkAcquiredFromBehaviour != null) LinkAcquiredFromBehaviour(null, e);
        }

        public static event ImageGotEventHandler ImageGot;
        public static void OnImageGot(ImageGotEventArgs e)
        {
            if (ImageGot != null) ImageGot(null, e);
        }

        public static event PagingCompletedEventHandler PagingCompleted;
        public static void OnPagingCompleted(IWebBehavior sender, PagingCompletedEventArgs e)
        {
            if (PagingCompleted != null) PagingCompleted(sender, e);
        }

        public static event PageLoadCompletedEventHandler PageLoadCompleted;
        /// <summary>
        /// PageLoadCompleted and LinkAckquiredFromExtractor reuse the framework's
        /// AsyncCompletedEventArgs and pass the caller's sender through unchanged.
        /// </summary>
        public static void OnPageLoadCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            if (PageLoadCompleted != null) PageLoadCompleted(sender, e);
        }

        public static event LinkAckquiredFromExtractorEventHandler LinkAckquiredFromExtractor;
        public static void OnLinkAckquiredFromExtractor(Object sender, AsyncCompletedEventArgs e)
        {
            if (LinkAckquiredFromExtractor != null) LinkAckquiredFromExtractor(sender, e);
        }

    }
}
