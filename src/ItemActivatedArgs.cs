using System;

/// <summary>
/// The key of the row an editor removed.
/// </summary>
internal sealed class ItemActivatedArgs : EventArgs
{
    private string key;

    internal string GetKey()
    {
        return this.key;
    }

    internal void ChangeKey(string value)
    {
        this.key = value;
    }
}
