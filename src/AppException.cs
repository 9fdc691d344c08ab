using System;

/// <summary>
/// An error of the program's own rules.
/// </summary>
internal sealed class AppException : Exception
{
    internal AppException(string message) : base(message)
    {
    }
}
