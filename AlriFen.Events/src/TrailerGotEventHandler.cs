/*
 * Declares the handler signature for single trailer results.
 */
namespace AlriFen.Events
{
    using System;

    public delegate void TrailerGotEventHandler(Object sender, TrailerGotEventArgs e);
}
