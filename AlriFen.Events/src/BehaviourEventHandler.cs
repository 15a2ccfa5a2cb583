/*
 * Declares two delegate types with the standard sender and EventArgs event signature.
 */
using System;

namespace AlriFen.Events
{   
    public delegate void SelectedBehaviourChangedEventHandler(Object sender, EventArgs e);
    public delegate void BehavioursChangedEventHandler(Object sender, EventArgs e);
}
