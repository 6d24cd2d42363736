namespace proBrain2048
{
    /// <summary>
    /// The type every panel is, through BasePanel.
    /// </summary>
    public interface IBasePanel
    {
    }
}
