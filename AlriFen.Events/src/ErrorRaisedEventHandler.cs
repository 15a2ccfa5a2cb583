/*
 * Declares the handler signature for error notifications carrying ErrornousEventArgs.
 */
namespace AlriFen.Events
{
    using System;

    public delegate void ErrorRaisedEventHandler(Object sender, ErrornousEventArgs e);
}
