/*
 * Event data for a link obtained for a trailer, adding the link and a cancellation flag to the
 * inherited error.
 */
namespace AlriFen.Events
{
    using AlriFen.Extension;
    using System;

    public class LinkAckquiredFromBehaviourEventArgs : ErrornousEventArgs
    {
        /// <summary>
        /// Stores every argument as given, without any validation.
        /// </summary>
        public LinkAckquiredFromBehaviourEventArgs(ITrailer Trailer, LinkStruct Link, Exception Error, Boolean Canceled)
            : base(Error)
        {
            this.Trailer = Trailer;
            this.Link = Link;
            this.Canceled = Canceled;
        }

        public Boolean Canceled { get; set; }

        public ITrailer Trailer { get; set; }

        public LinkStruct Link { get; set; }
    }
}
