/*
 * Declares the handler signature for link-acquired notifications raised from behaviours.
 */
using System;

namespace AlriFen.Events
{
    public delegate void LinkAckquiredFromBehaviourEventHandler(Object sender, LinkAckquiredFromBehaviourEventArgs e);
}
