/*
 * Event data carrying a status text and an integer progress value for status updates.
 */
namespace AlriFen.Events
{
    using System;

    public class SetStatusEventArgs : EventArgs
    {
        private string _strEvent;
        private int _iProgress;

        public string Text
        {
            get { return this._strEvent; }
            set { this._strEvent = value; }
        }

        public int Progress
        {
            get { return this._iProgress; }
            set { this._iProgress = value; }
        }

        /// <summary>
        /// Both values are stored as given; Progress is not clamped to any range.
        /// </summary>
        public SetStatusEventArgs(string Text, int Progress)
        {
            this.Text = Text;
            this.Progress = Progress;
        }
    }
}
