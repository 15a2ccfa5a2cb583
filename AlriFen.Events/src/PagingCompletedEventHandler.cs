/*
 * Declares the handler signature for paging completion notifications.
 */
namespace AlriFen.Events
{
    using System;

    public delegate void PagingCompletedEventHandler(Object sender, PagingCompletedEventArgs e);
}
