/*
 * Declares the handler signature for ImageGot notifications carrying ImageGotEventArgs.
 */
using System;

namespace AlriFen.Events
{
    public delegate void ImageGotEventHandler(Object sender, ImageGotEventArgs e);
}
