using System;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Masks an option value (Base64 of its UTF-8 bytes) and replaces pattern matches in it.
/// </summary>
internal sealed class Cryptor
{
    private Encoding encoding;

    internal void Initialize()
    {
        this.encoding = Encoding.UTF8;
    }

    internal string Encrypt(string value)
    {
        return Convert.ToBase64String(this.encoding.GetBytes(value));
    }

    internal string Decrypt(string value)
    {
        return this.encoding.GetString(Convert.FromBase64String(value));
    }

    /// <summary>Replaces the first match of <paramref name="pattern"/>; <paramref name="mask"/> is the text replaced.</summary>
    internal string ReplaceFirst(string value, string pattern, string replacement, out string mask)
    {
        Match match = Regex.Match(value, pattern);
        mask = match.Success ? match.Value : string.Empty;
        return new Regex(pattern).Replace(value, replacement, 1);
    }

    /// <summary>Replaces every match of <paramref name="pattern"/>; <paramref name="mask"/> is the last text replaced.</summary>
    internal string ReplaceAll(string value, string pattern, string replacement, out string mask)
    {
        MatchCollection matches = Regex.Matches(value, pattern);
        mask = 0 < matches.Count ? matches[matches.Count - 1].Value : string.Empty;
        return Regex.Replace(value, pattern, replacement);
    }
}
