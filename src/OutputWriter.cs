public sealed class OutputWriter
{
}
