/*
 * Declares a handler signature that reuses the framework's AsyncCompletedEventArgs for extractor
 * link completions.
 */
using System;

namespace AlriFen.Events
{
    public delegate void LinkAckquiredFromExtractorEventHandler(Object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
