namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using System.Windows.Forms;
    using torneTec.Visualization.Instruments.Adapter.Properties;

    /// <summary>
    /// Implements <see cref="BaseCmd"/> for signals.
    /// </summary>
    public abstract class SignalBaseCmd : BaseCmd
    {
        /// <summary>
        /// Constructor of a signal base command
        /// </summary>
        /// <param name="copy">Decides whether to copy (true) or to move (false).</param>
        /// <param name="e">Contains all relevant information of the drop event.d</param>
        public SignalBaseCmd(bool copy, DragEventArgs e)
            : base(copy, e)
        {
        }

        /// <summary>
        /// Gets the clipboard format id,
        /// </summary>
        /// <returns>The clipboard format id used for plotter signals.</returns>
        protected override string GetClipboardFormat()
        {
            // Must match the format name that SignalDDRegion reads and sets, or the container will
            // not find the data.
            return "Plotter_Signals_Format";
        }
    }
}
