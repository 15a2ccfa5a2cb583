/*
 * Declares the handler signature for status updates carrying SetStatusEventArgs.
 */
namespace AlriFen.Events
{
    using System;

    public delegate void SetStatusEventHandler(Object sender, SetStatusEventArgs e);
}
