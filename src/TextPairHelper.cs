/// <summary>
/// Static helpers that read a TextPair out of an untyped object. Each one compares the object's
/// exact runtime type and falls back to empty strings, or to a null pair, for any other type. A
/// null argument throws NullReferenceException from GetType. ExtractPair returns the pair and also
/// copies both strings to its out parameters, which GetPair discards.
/// </summary>
internal sealed class TextPairHelper
{
    internal static string GetFirstText(object obj)
    {
        string result = string.Empty;
        if (obj.GetType() == typeof(TextPair))
        {
            TextPair pair = (TextPair)obj;
            result = pair.GetFirst();
        }
        return result;
    }

    internal static string GetSecondText(object obj)
    {
        string result = string.Empty;
        if (obj.GetType() == typeof(TextPair))
        {
            TextPair pair = (TextPair)obj;
            result = pair.GetSecond();
        }
        return result;
    }

    internal static TextPair GetPair(object obj)
    {
        string functionText = string.Empty;
        string resultItemName = string.Empty;
        return ExtractPair(obj, out functionText, out resultItemName);
    }

    internal static TextPair ExtractPair(object obj, out string functionText, out string resultItemName)
    {
        TextPair result = null;
        functionText = string.Empty;
        resultItemName = string.Empty;
        if (obj.GetType() == typeof(TextPair))
        {
            result = (TextPair)obj;
            functionText = result.GetFirst();
            resultItemName = result.GetSecond();
        }
        return result;
    }
}
