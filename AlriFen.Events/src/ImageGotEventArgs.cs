/*
 * Event data for an image result: a trailer plus the inherited error, both of which can be
 * replaced after construction.
 */
namespace AlriFen.Events
{
    using AlriFen.Extension;
    using System;

    public class ImageGotEventArgs : ErrornousEventArgs
    {
        private ITrailer _trailer;

        public ITrailer trailer
        {
            get { return this._trailer; }
            set { this._trailer = value; }
        }

        public ImageGotEventArgs(ITrailer tr, Exception Error)
            : base(Error)
        {
            this.trailer = tr;
        }
    }
}
