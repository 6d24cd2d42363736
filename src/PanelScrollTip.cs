namespace proBrain2048
{
    /// <summary>
    /// The scrolling tip that MainMono shows at start; nothing is called on it.
    /// </summary>
    public class PanelScrollTip : BasePanel
    {
        public PanelScrollTip()
        {
            ABpath("Panel/PanelScrollTip");
        }
    }
}
