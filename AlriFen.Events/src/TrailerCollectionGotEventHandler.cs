/*
 * Declares the handler signature for trailer collection results.
 */
namespace AlriFen.Events
{
    using System;

    public delegate void TrailerCollectionGotEventHandler(Object sender, TrailerCollectionGotEventArgs e);
}
