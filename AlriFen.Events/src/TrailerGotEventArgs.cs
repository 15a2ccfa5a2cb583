/*
 * Event data pairing a retrieved trailer with the inherited error, both settable afterwards.
 */
namespace AlriFen.Events
{
    using AlriFen.Extension;
    using System;

    public class TrailerGotEventArgs : ErrornousEventArgs
    {
        public TrailerGotEventArgs(ITrailer Trailer, Exception Error) : base(Error)
        {
            this.Trailer = Trailer;
        }

        public ITrailer Trailer { get; set; }
    }
}
