/*
 * Declares a page-load completion handler signature using the framework's AsyncCompletedEventArgs.
 */
using System;

namespace AlriFen.Events
{
    public delegate void PageLoadCompletedEventHandler(Object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
