namespace torneTec.Visualization.Instruments.Adapter.DragAndDrop
{
    using System;
    using System.Windows.Forms;
    using torneTec.Visualization.Layouter;
    using System.Drawing;
    using torneTec.Visualization.DragAndDrop;

    /// <summary>
    /// Base class for all plotter instrument drop target handlers.
    /// </summary>
    public abstract class BaseDDRegion : IDropTarget
    {
        /// <summary>
        /// Owner of the object using this base class.
        /// </summary>
        private DragDropManagerBase m_Owner;

        /// <summary>
        /// Constructor of a base drop region.
        /// </summary>
        /// <param name="owner">Owner of the object.</param>
        public BaseDDRegion(DragDropManagerBase owner)
        {
            m_Owner = owner;
        }

        #region IDropTarget Members

        /// <summary>
        /// Implements <see cref="IDropTarget.OnDragDrop"/>.
        /// </summary>
        public void OnDragDrop(DragEventArgs e)
        {
            // Order matters: the effect and the data format must be set on the data container
            // before the element is inserted, and the highlight is cleared afterwards.
            SetDropEffect(e);
            SetUsedFormat(e);
            InsertClipboardElement();
            RemoveSensitiveRegion();
            // The manager drops its current target only after the insert has finished.
            m_Owner.ResetDropTarget();
        }

        /// <summary>
        /// Implements <see cref="IDropTarget.OnDragEnter"/>.
        /// </summary>
        public virtual void OnDragEnter(DragEventArgs e)
        {
            // Viewer builds refuse every drop and show no highlight.
            if (torneTec.Visualization.VisualizationFeatures.Full)
            {
                // Only if we deal with a full (non-viewer) version
                HighlightSensitiveRegions();
                SetDropEffect(e);
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Implements <see cref="IDropTarget.OnDragLeave"/>.
        /// </summary>
        public virtual void OnDragLeave(EventArgs e)
        {
            RemoveSensitiveRegion();
        }

        /// <summary>
        /// Implements <see cref="IDropTarget.OnDragOver"/>.
        /// </summary>
        public void OnDragOver(DragEventArgs e)
        {
            // Called repeatedly while dragging, so the highlight and effect follow the current
            // modifier keys.
            HighlightSensitiveRegions();
            SetDropEffect(e);
        }

        /// <summary>
        /// Fills the content of the dynamic contextmenu based on the drop location
        /// and the dragged variables.
        /// </summary>
        /// <param name="toFill">The contextmenu instance which should be filled.</param>
        /// <param name="point">A Point that represents the current drop location.</param>
        /// <param name="e">Contains all relevant information about the drop event.</param>
        public abstract void FillContextMenu(ref ContextMenuStrip toFill, Point point, DragEventArgs e);

        /// <summary>
        /// The drop region identifier.
        /// </summary>
        public abstract PlotterDropRegions DropRegion
        {
            get;
        }

        protected abstract void SetDropEffect(DragEventArgs e);
        protected abstract void SetUsedFormat(DragEventArgs e);
        protected abstract void InsertClipboardElement();

        /// <summary>
        /// Decides whether drop target can handle drop data.
        /// </summary>
        public abstract bool CanHandleRelevantData(DragEventArgs e);
        #endregion

        #region Protected properties

        /// <summary>
        /// The plotter connection object.
        /// </summary>
        protected PlotterConnectionObject PlotterConnectionObject
        {
            get
            {
                return m_Owner.PlotterConnectionObject;
            }
        }

        /// <summary>
        /// Geometry information about the current drop target.
        /// </summary>
        protected DragDropInfo TargetInfo
        {
            get
            {
                return m_Owner.TargetInfo;
            }
        }

        /// <summary>
        /// The drag and drop interface.
        /// </summary>
        protected IDragDropPlotter DragDropComAccess
        {
            get
            {
                return m_Owner.DragDropComAccess;
            }
        }

        /// <summary>
        /// Gets the drag and drop manager.
        /// </summary>
        protected DragDropManagerBase DragDropManager
        {
            get
            {
                return m_Owner;
            }
        }

        /// <summary>
        /// Gets the drag image helper.
        /// </summary>
        protected DragImageHelper DragImageHelper
        {
            get
            {
                return DragDropManager.DragImageHelper;
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets the highlighted region.
        /// </summary>
        private void HighlightSensitiveRegions()
        {
            // Subclasses pick either the sensitive-region overlay or the layered window;
            // RemoveSensitiveRegion must use the same choice to undo it.
            if (UseStandardHighlightRegion())
            {
                // Standard usage
                ISensitiveRegion region = m_Owner.SensitiveRegion;
                if (region != null)
                {
                    System.Drawing.Region hregion = GetHighlightRegion(TargetInfo);
                    if (hregion != null)
                    {
                        region.Region = hregion;
                        if (!region.Enabled)
                        {
                            region.Enabled = true;
                        }
                    }
                }
            }
            else
            {
                // Secial usage (rectangle independent of the visible area)
                ILayeredWindow layeredWindow = m_Owner.LayeredWindow;
                if (layeredWindow != null)
                {
                    System.Drawing.Rectangle rectangle = GetHighlightRectangle(TargetInfo);
                    // The render handler is attached only while the rectangle is set, so drawing
                    // happens during that assignment and later renders do not call this region.
                    layeredWindow.Render += new RenderEventHandler(RenderOnLayeredWindow);
                    layeredWindow.Rectangle = rectangle;
                    layeredWindow.Render -= new RenderEventHandler(RenderOnLayeredWindow);
                }
            }
        }

        /// <summary>
        /// Method that is called while rendering a layered window.
        /// Override this method to draw into the <see cref="LayeredWindow">LayeredWindow</see>
        /// </summary>
        protected virtual void RenderOnLayeredWindow(System.Drawing.Graphics graphics)
        {
        }

        /// <summary>
        /// Decides whether to use the standard highlight regions.
        /// </summary>
        protected virtual bool UseStandardHighlightRegion()
        {
            return true;
        }

        /// <summary>
        /// Gets the sensitive highlight region.
        /// </summary>
        /// <param name="targetInfo"></param>
        /// <returns></returns>
        protected virtual System.Drawing.Region GetHighlightRegion(DragDropInfo targetInfo)
        {
            // The plotter fills these by reference for the current drop region and target axis.
            int x = 0;
            int y = 0;
            int width = 0;
            int height = 0;
            DragDropComAccess.GetHighlightRectange(ref x, ref y, ref width, ref height, this.DropRegion, targetInfo.AxisID);
            return new System.Drawing.Region(new Rectangle(x, y, width, height));
        }

        /// <summary>
        /// Gets the sensitive highlight rectangle.
        /// </summary>
        /// <param name="targetInfo"></param>
        /// <returns></returns>
        protected virtual System.Drawing.Rectangle GetHighlightRectangle(DragDropInfo targetInfo)
        {
            int x = 0;
            int y = 0;
            int width = 0;
            int height = 0;
            DragDropComAccess.GetHighlightRectange(ref x, ref y, ref width, ref height, this.DropRegion, targetInfo.AxisID);
            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Removes the sensitive region.
        /// </summary>
        private void RemoveSensitiveRegion()
        {
            if (UseStandardHighlightRegion())
            {
                ISensitiveRegion region = DragDropManager.SensitiveRegion;
                if (region != null)
                    region.Enabled = false;
            }
            else
            {
                ILayeredWindow layeredWindow = m_Owner.LayeredWindow;
                if (layeredWindow != null)
                    layeredWindow.Show = false;
            }
        }

        /// <summary>
        /// Modifies the drop effect for a move operation.
        /// </summary>
        /// <remarks>
        /// Pressing down the Ctrl-Key will always make the type of operation
        /// into "copy" if the drop target explicitly allowed the move effect
        /// (due to the dataobject's disposability).
        /// 
        /// Pressing down the Shift-Key will always make the type of operation
        /// into "move" if the drop target expliticly allowed the copy effect
        /// (due to the dataobject's disposability).
        /// 
        /// In any case by setting the effect to "none" the drop operation is
        /// not allowed at all due to the situation analysis.
        /// </remarks>
        protected void SetModifiedEffect(DragEventArgs e, DragDropEffects effectToSet, bool allowCTRL, bool allowSHIFT)
        {
            bool ctrlApplied = false;

            //in case the previous move op. was not allowed, or we want to move, but only copy was allowed
            if ((allowCTRL && effectToSet == DragDropEffects.Move) || (allowCTRL && effectToSet == DragDropEffects.None))
            {
                //use copy? -> Strg -> change to copy
                if ((e.KeyState & DragDropAccessManager.CTRL_KEY) == DragDropAccessManager.CTRL_KEY)
                {
                    effectToSet = DragDropEffects.Copy;
                    /* In case the effect cannot be allowed, it will automatically be set to "none" */
                    ctrlApplied = true;
                }
            }

            //in case the previous copy op. was not allowed, or we want to copy, but only move was allowed
            if (!ctrlApplied && ((allowSHIFT && effectToSet == DragDropEffects.Copy) || (allowSHIFT && effectToSet == DragDropEffects.None)))
            {
                //use move? -> Shift -> change to move
                if ((e.KeyState & DragDropAccessManager.SHIFT_KEY) == DragDropAccessManager.SHIFT_KEY)
                {
                    effectToSet = DragDropEffects.Move;
                }
            }

            //finally set our effect
            e.Effect = ((e.AllowedEffect & effectToSet) == effectToSet ? effectToSet : DragDropEffects.None);
        }

        /// <summary>
        /// Invokes the appropiate action for a context menu item.
        /// </summary>
        protected void contextMenuItem_Click(object sender, EventArgs e)
        {
            // Errors from a failed command are swallowed so the context menu does not throw; a
            // failed drop does nothing.
            try
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                // Each menu item carries its command in Tag; an item without one fails the cast
                // and is ignored.
                BaseCmd menuCommand = (BaseCmd)item.Tag;

                menuCommand.Execute();
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
