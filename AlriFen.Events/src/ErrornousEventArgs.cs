/*
 * Event data pairing an exception with an optional text description.
 */
namespace AlriFen.Events
{
    using System;

    public class ErrornousEventArgs : EventArgs
    {
        /// <summary>
        /// Chains to the one-argument constructor, so Error is set first; that constructor alone
        /// leaves ErrorDescription null.
        /// </summary>
        public ErrornousEventArgs(Exception Error, string Description)
            : this(Error)
        {
            this.ErrorDescription = Description;
        }

        public ErrornousEventArgs(Exception Error)
        {
            this.Error = Error;
        }

        public string ErrorDescription { get; set; }

        public Exception Error { get; set; }
    }
}
