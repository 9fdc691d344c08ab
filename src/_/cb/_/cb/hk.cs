public sealed class StartupHelper
{
}
