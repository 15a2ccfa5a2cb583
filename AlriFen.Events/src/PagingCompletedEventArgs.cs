/*
 * Event data reporting a paging result as three integers plus the inherited error.
 */
namespace AlriFen.Events
{
    using System;

    public class PagingCompletedEventArgs : ErrornousEventArgs
    {
        private int count;
        private int currentFirst;
        private int currentLast;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public int CurrentFirst
        {
            get { return currentFirst; }
            set { currentFirst = value; }
        }

        public int CurrentLast
        {
            get { return currentLast; }
            set { currentLast = value; }
        }

        /// <summary>
        /// The constructor writes the backing fields directly and checks nothing, so relations such
        /// as CurrentFirst not exceeding CurrentLast or Count are left to the caller.
        /// </summary>
        public PagingCompletedEventArgs(int count, int currentFirst, int currentLast, Exception Error)
            : base(Error)
        {
            this.count = count;
            this.currentFirst = currentFirst;
            this.currentLast = currentLast;
        }
    }
}
