/*
 * Declares two event-handler delegates that take a sender and an IndexesSelectedEventArgs or
 * IndexesTreeListEventArgs.
 */
using System;

namespace IxreBex.Utils.Delegate
{
    public delegate void IndexesNodeMouseDoubleClickHandler(object sender, IndexesSelectedEventArgs args);

    public delegate void IndexesTreeListHandler(object sender, IndexesTreeListEventArgs args);
}
