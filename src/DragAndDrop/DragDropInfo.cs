using System;
using System.Drawing;
using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    #region DragDropInfo class
    /// <summary>
    /// Container class for information relevant in drag and drop operations.
    /// </summary>
    public class DragDropInfo : IPlotterDragDropInfo
    {
        #region Variable definitions
        private PlotterDropRegions m_DropRegion;
        private int m_AxisID;
        private int m_SignalID;
        private int m_PlotterID;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a <see cref="DragDropInfo"/> object.
        /// </summary>
        public DragDropInfo()
        {
        }
        #endregion

        #region IDragDropInfo Members
        /// <summary>
        /// The drop region.
        /// </summary>
        /// <remarks>Drop region is box of "sensitive area" that recognizes when an object is dragged in its range. For example,
        /// an object dropped there is added to the plotter window at that coordinates. </remarks>
        public PlotterDropRegions DropRegion
        {
            get
            {
                return m_DropRegion;
            }
            set
            {
                m_DropRegion = value;
            }
        }

        /// <summary>
        /// The Id of the axis which was dragged.
        /// </summary>
        public int AxisID
        {
            get
            {
                return m_AxisID;
            }
            set
            {
                m_AxisID = value;
            }
        }

        /// <summary>
        /// The Id of the signal which was dragged.
        /// </summary>
        public int SignalID
        {
            get
            {
                return m_SignalID;
            }
            set
            {
                m_SignalID = value;
            }
        }

        /// <summary>
        /// The Id of the Plotter on which the drag and drop operation happens.
        /// </summary>
        public int PlotterID
        {
            get
            {
                return m_PlotterID;
            }
            set
            {
                m_PlotterID = value;
            }
        }
        #endregion
    }
    #endregion

    #region SignalDDRegionBinarySignalInsertBefore class
    /// <summary>
    /// Represents an area near a top of a signal whitch is only valid if a binary signal
    /// is dropped there.
    /// </summary>
    internal class SignalDDRegionBinarySignalInsertBefore :
        SignalDDRegion
    {
        #region Constructor
        public SignalDDRegionBinarySignalInsertBefore(DragDropManagerSignals owner)
            : base(owner)
        {
        }
        #endregion

        #region Implementation of the abstract class members
        /// <summary>Checks, if the incoming dragged object is binary signal, hence can only be dropped here.</summary>
        protected override bool CanHandleRelevantData()
        {
            bool isPossible = false;
            // Multi-signal drags are refused even when they contain binary signals, because the
            // context menu handles only one signal.
            if (this.SourceSignalCount == 1 &&
                this.SourceIncludesBinarySignal == true)
            {
                isPossible = true;
            }
            return isPossible;
        }

        /// <summary>Sets the DragDropEffect.</summary>
        protected override void SetDropEffect(DragEventArgs e)
        {
            // Within the same instrument the default effect is a move, and across instruments it
            // is a copy.
            if (this.IsSameInstrument)
            {
                this.SetModifiedEffect(e, DragDropEffects.Move, true, true);
            }
            else
            {
                this.SetModifiedEffect(e, DragDropEffects.Copy, true, true);
            }
        }

        /// <summary>Fills the context menu for the drag and drop operation.</summary>
        public override void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e)
        {
            //we handle only one dropped signal
            System.Windows.Forms.ToolStripMenuItem itemMove = new ToolStripMenuItem();

            //"Move this signal"
            itemMove.Text = Properties.Resources.CONTEXTMENU_MOVE_BINARY_SIGNALS;
            itemMove.Click += new EventHandler(this.contextMenuItem_Click);
            // Move and copy differ only in the fifth argument, false here and true for copy; both
            // insert before the target signal on the target axis.
            itemMove.Tag = new AddSignalAtPositionCmd(this.TargetInfo.AxisID, this.TargetInfo.SignalID,
                    true, new AddSignalAtPositionEventHandler(this.AddSignalAtPosition), false, e);

            //add this first item
            toFill.Items.Add(itemMove);

            System.Windows.Forms.ToolStripMenuItem itemCopy = new ToolStripMenuItem();
            //"Copy this signal"
            itemCopy.Text = Properties.Resources.CONTEXTMENU_COPY_BINARY_SIGNALS;
            itemCopy.Click += new EventHandler(this.contextMenuItem_Click);
            itemCopy.Tag = new AddSignalAtPositionCmd(this.TargetInfo.AxisID, this.TargetInfo.SignalID,
                    true, new AddSignalAtPositionEventHandler(this.AddSignalAtPosition), true, e);
            //add second item
            toFill.Items.Add(itemCopy);

        }

        /// <summary>Gets the drop region.</summary>
        public override PlotterDropRegions DropRegion
        {
            get
            {
                return PlotterDropRegions.InsertBefore;
            }
        }

        /// <summary>Inserts the signal from clipboard.</summary>
        protected override void InsertClipboardElement()
        {
            // Pasting from the clipboard also inserts before the target signal, just as the drag
            // and drop items do.
            this.AddSignalAtPosition(this.TargetInfo.AxisID, this.TargetInfo.SignalID, true);
        }
        #endregion
    }
    #endregion
}
