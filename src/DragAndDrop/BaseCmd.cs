namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using System.Windows.Forms;
    using System;
    using torneTec.Visualization.Instruments.Adapter.Properties;
    using torneTec.Visualization.DragAndDrop;

    /// <summary>
    /// Base class for drag n drop commands.
    /// </summary>
    public abstract class BaseCmd
    {
        /// <summary>
        /// <see cref="Copy"/>
        /// </summary>
        private bool m_Copy;

        /// <summary>
        /// <see cref="DragEventArgs"/>
        /// </summary>
        private DragEventArgs m_DragEventArgs;

        /// <summary>
        /// Constructor of a base drag n drop command.
        /// </summary>
        /// <param name="copy">Decides whether to copy (true) or to move (false).</param>
        /// <param name="e">Contains all relevant information of the drop event.</param>
        public BaseCmd(bool copy, DragEventArgs e)
        {
            m_Copy = copy;
            m_DragEventArgs = e;
        }

        /// <summary>
        /// Decides whether to copy or to move.
        /// </summary>
        public bool Copy
        {
            get
            {
                return m_Copy;
            }
            set
            {
                m_Copy = value;
            }
        }

        /// <summary>
        /// Contains all relevant information of the drop event.
        /// </summary>
        public DragEventArgs DragEventArgs
        {
            get
            {
                return m_DragEventArgs;
            }
            set
            {
                m_DragEventArgs = value;
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        public virtual void Execute()
        {
            try
            {
                // The chosen copy or move is reported to the data container together with the
                // format. Errors are swallowed, so a command with missing drop data does nothing.
                DragDropEffects clipkeyeffect = m_Copy ? DragDropEffects.Copy : DragDropEffects.Move;
                ((IClipboardDataContainer)m_DragEventArgs.Data).SetUsedFormat(this.GetClipboardFormat(), clipkeyeffect);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets the relevant clipboard format.
        /// </summary>
        protected abstract string GetClipboardFormat();


    }
}
