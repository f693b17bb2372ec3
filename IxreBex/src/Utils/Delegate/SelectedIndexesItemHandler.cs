/*
 * Declares an event-handler delegate that takes a sender and a MultipleIndexEventArgs.
 */
using System;
using IxreBex.Domain;

namespace IxreBex.Utils.Delegate
{
    public delegate void SelectedIndexesItemHandler(object sender, MultipleIndexEventArgs args);
}
