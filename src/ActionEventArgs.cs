using System;

internal sealed class ActionEventArgs : EventArgs
{
}
