/*
 * Declares an event-argument type for client login that adds no members to EventArgs.
 */
using System;
using GalraNix.Entity;

namespace GaldaLix.Authenticate
{
    public class OnClientLoginEventArgs : EventArgs
    {
    }
}
