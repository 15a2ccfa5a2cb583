/*
 * Event data for a retrieved trailer collection plus the inherited error, both settable after
 * construction.
 */
namespace AlriFen.Events
{
    using AlriFen.Extension;
    using System;

    public class TrailerCollectionGotEventArgs : ErrornousEventArgs
    {
        public TrailerCollectionGotEventArgs(ITrailerCollection Trailers, Exception Error)
            : base(Error)
        {
            this.Trailers = Trailers;
        }

        public ITrailerCollection Trailers { get; set; }
    }
}
