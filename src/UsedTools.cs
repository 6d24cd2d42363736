namespace proBrain2048
{
    /// <summary>
    /// Imported with `using static` by the panels; holds nothing yet.
    /// </summary>
    public static class UsedTools
    {
    }
}
