/*
 * Declares the delegate signature for handlers that receive an object and a WebProxy.
 */
namespace AlriFen.Events
{
    using System;
    using System.Net;

    public delegate void ArrangeAuthonticationEventHandler(Object _wc, WebProxy _wp);
}
