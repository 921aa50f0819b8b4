/*
 * Property dialog for a plotter adapter. Two multi-select trees, one with the X axis, the Y axes
 * and their analog signals and one with the binary signals, feed the selected model objects into
 * an XGrid for editing. FillTree reads everything from m_Owner, so SetOwner must come first;
 * FillTree builds the nodes with colour icons, picks the starting tab and attaches the selection
 * handlers. Selection works in both directions: tree selection sets the grid's objects and writes
 * the models' Selected flags, and only the visible tab's objects stay marked as selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.Common;
using torneTec.Common.HelpAccess;
using torneTec.Common.UndoService;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter
{
    public partial class SignalsDialog : Form
    {
        /// <summary>
        /// The trees and the grid are built here rather than in InitializeComponent, so this code
        /// must follow that call, which creates the tab pages and the split container they are
        /// added to.
        /// </summary>
        public SignalsDialog() : base()
        {
            InitializeComponent();
            treeView1 = new MultiSelectionTreeView();
            tabPage1.Controls.Add(treeView1);
            // With Dock set to Fill, the page's layout replaces the location and size that are set
            // next.
            treeView1.Dock = DockStyle.Fill;
            treeView1.Location = new Point(0,0);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(195, 222);
            treeView1.TabIndex = 0;

            treeViewBinary = new MultiSelectionTreeView();
            tabPage2.Controls.Add(treeViewBinary);
            treeViewBinary.Dock = DockStyle.Fill;
            treeViewBinary.Location = new Point(0, 0);
            treeViewBinary.Name = "treeViewBinary";
            treeViewBinary.Size = new Size(195, 222);
            treeViewBinary.TabIndex = 0;

            // Close is wired up here; the designer only lays out the button.
            this.buttonClose.Click += new EventHandler(buttonClose_Click);

            this.m_Grid = new torneTec.Visualization.PropertyGrid.XGrid();
            this.m_Grid.HelpRequest += new HelpRequestEventHandler(m_Grid_HelpRequest);
            splitContainer1.Panel2.Controls.Add(m_Grid);
            // The grid is inset from Panel2 by 2 pixels on the top and left and sized 3 pixels
            // short in each dimension; anchoring on all four sides keeps those margins when the
            // panel resizes.
            this.m_Grid.Bounds = new Rectangle(2, 2, this.splitContainer1.Panel2.Width - 3, this.splitContainer1.Panel2.Height - 3);
            this.m_Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_Grid.PropertyValueChanged += new PropertyValueChangedHandler(m_Grid_PropertyValueChanged);

            // Handle "Escape Key" to close the form.
            this.KeyDown += new KeyEventHandler(SignalsDialog_KeyDown);
            // Escape closes the dialog from the form, the tab strip or the grid, because a focused
            // child raises its own KeyDown.
            this.tabControl1.KeyDown += new KeyEventHandler(SignalsDialog_KeyDown);
            m_Grid.KeyDown += new KeyEventHandler(SignalsDialog_KeyDown);
        }

        /// <summary>
        /// Notify property changes 
        /// </summary>
        /// <param name="propertyName"></param>
        public void NotifyPropertyChanged(string propertyName)
        {
            List<MultiSelectionTreeNode> selectedNodes = null;            

            // Only tab indices 0 and 1 map to a tree; any other index, such as -1 when no tab is
            // selected, leaves selectedNodes null and skips the grid notification.
            if (tabControl1.SelectedIndex == 0)
            {
                selectedNodes = this.treeView1.SelectedNodes;
            }
            else if (tabControl1.SelectedIndex == 1)
            {
                selectedNodes = this.treeViewBinary.SelectedNodes;
            }           

            if (selectedNodes != null)
            {
                if (selectedNodes.Count > 0)
                {
                    IXGridPropertyNotifyChanged grid = m_Grid;
                    if (grid != null)
                    {
                        foreach (MultiSelectionTreeNode node in selectedNodes)
                        {
                            // node.Tag holds the model object, an axis, a signal or a binary
                            // signal, that FillTree attached to the node.
                            grid.PropertyChanged(node.Tag, propertyName);
                        }
                    }
                }
            }

            // Colour is the only property shown in the tree, so it is the only one that needs new
            // icons.
            if (propertyName == "Color") 
            {
                UpdateImageList();                
            }
        }

        private void m_Grid_HelpRequest(object sender, torneTec.Visualization.PropertyGrid.HelpRequestEventArgs eventArgs)
        {
            // Help needs the owner's component provider, so requests made before SetOwner are
            // ignored.
            if (this.m_Owner == null)
                return;

            // m_Owner is cast to ConnectableInstrument to reach ClientComponentAccessProvider; if
            // no help manager is found, nothing is shown.
            IHelpManager helpManager = ((ConnectableInstrument)this.m_Owner).ClientComponentAccessProvider.GetComponent<IHelpManager>();
            if (helpManager != null)
            {
                helpManager.DisplayHelp("", eventArgs.HelpID, HelpCommands.KeywordIndex, 0);
            }
        }

        void SignalsDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Colour edits made in the grid redraw the icons of the selected nodes; other properties
        /// leave the tree unchanged.
        /// </summary>
        void m_Grid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (e.PropertyName == "Color")
            {
                UpdateImageList();                
            }
        }

        /// <summary>
        /// Must be called before FillTree, which uses m_Owner without a null check.
        /// </summary>
        public void SetOwner(Plotter2InstrumentAdapter owner)
        {
            this.m_Owner = owner;
        }

        /// <summary>
        /// Used for every non-empty tree selection, even one node; the selection handlers pass a
        /// null undo stack through to the grid.
        /// </summary>
        public void ConfigureMultipleObjects(Object[] objs, IUndoStack undoStack, string captionString)
        {
            this.m_Grid.SetSelectedObjects(objs, undoStack);
            m_Grid.ExpandAll();
            this.Text = captionString;
        }
        /// <summary>
        /// The selection handlers call this with a null object to empty the grid.
        /// </summary>
        public void ConfigureSingleObject(Object obj, IUndoStack undoStack, string captionString)
        {
            this.m_Grid.SetSelectedObject(obj, undoStack);
            m_Grid.ExpandAll();
            this.Text = captionString;
        }
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Runs after base.OnClosed, so Closed handlers still see the grid's objects before
            // they are cleared.
            m_Grid.SelectedObjects = null;
        }

        /// <summary>
        /// selectSignals decides whether pre-selection follows the signals' Selected flags or the Y
        /// axes' Selected flags; forceAnalogSignals and forceBinarySignals steer which tab opens.
        /// Each call creates a new image list.
        /// </summary>
        public void FillTree(bool selectSignals, bool forceAnalogSignals, bool forceBinarySignals)
        {
            // Setup the icon stuff
            m_ImageList = new ImageList();
            // Indices 0 and 1 hold the fixed axis icons, and every signal icon is appended after
            // them.
            m_ImageList.Images.Add(torneTec.Visualization.Instruments.Adapter.Properties.Resources.ImageXAxis);
            m_ImageList.Images.Add(torneTec.Visualization.Instruments.Adapter.Properties.Resources.ImageAxis);
           
            //adds ordinate axis and signals to tree view, first x-axis
            MultiSelectionTreeNode node = null;
            MultiSelectionTreeNode signalNode = null;            
            // BeginUpdate suppresses redraws while nodes are added; the EndUpdate calls at the end
            // of the method repaint both trees once.
            this.treeView1.BeginUpdate();
            this.treeView1.ImageList = m_ImageList;

            this.treeViewBinary.BeginUpdate();
            this.treeViewBinary.ImageList = m_ImageList;
            this.treeViewBinary.ShowRootLines = false;
            
            YAxes yAxes = m_Owner.YAxes;
            YAxis yAxis = null;
            Signals signals = null;
            Signal signal = null;

            XAxis xAxis = m_Owner.XAxis;
            bool signalSelected = false;
            if (xAxis != null)
            {
                string nodeText = torneTec.Visualization.Instruments.Adapter.Properties.Resources.DIALOG_NAME_TREE_XAxis;
                node = new MultiSelectionTreeNode(nodeText);
                this.treeView1.Nodes.Add(node);

                node.Tag = xAxis;
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
            }
            for (int i = 0; i < yAxes.Count; i++)
            {
                yAxis = yAxes.Item(i);
                signals = yAxis.Signals;
                // Y axes are named by position, with the resource text, a space and the zero-based
                // index, so the first axis ends in 0.
                string nodeText = torneTec.Visualization.Instruments.Adapter.Properties.Resources.DIALOG_NAME_TREE_Axis + " " + i.ToString();
                node = new MultiSelectionTreeNode(nodeText);
                this.treeView1.Nodes.Add(node);

                node.Tag = yAxis;
                node.ImageIndex = 1;
                node.SelectedImageIndex = 1;

                // Axis nodes are pre-selected only when signals are not, so the two kinds of
                // pre-selection never mix.
                if (!selectSignals && yAxis.Selected)
                {
                    node.Select(); // only select if no signal will be selected
                }



                for (int j = 0; j < signals.Count; j++)
                {
                    signal = signals.Item(j);

                    this.m_ImageList.Images.Add(GetImage(signal.Color));

                    signalNode = new MultiSelectionTreeNode(signal.ToString());
                    node.Nodes.Add(signalNode);
                    // Each signal uses the icon just appended, at Count - 1. With axis icons at 0
                    // and 1, two Y axes with two signals each get indices 2, 3, 4 and 5, and a
                    // first binary signal then gets 6.
                    signalNode.ImageIndex = m_ImageList.Images.Count - 1;
                    signalNode.SelectedImageIndex = m_ImageList.Images.Count - 1;
                    signalNode.Tag = signal;
                    // signalSelected records that an analog signal was pre-selected; it stays
                    // false whenever selectSignals is false.
                    if (selectSignals && signal.Selected)
                    {
                        node.Expand();
                        signalNode.Select();
                        signalSelected = true;
                    }
                }                
            }            

            BinarySignals binarySignals = m_Owner.BinarySignals;
            BinarySignal binarySignal = null;
            // Without a binary signal collection, the binary tree stays empty and the tab is not
            // changed, even if forceBinarySignals is set.
            if (binarySignals != null)
            {
                for (int k = 0; k < binarySignals.Count; k++)
                {
                    binarySignal = binarySignals.Item(k);

                    this.m_ImageList.Images.Add(GetBinaryImage(binarySignal.Color));

                    signalNode = new MultiSelectionTreeNode(binarySignal.ToString());
                    treeViewBinary.Nodes.Add(signalNode);
                    signalNode.ImageIndex = m_ImageList.Images.Count - 1;
                    signalNode.SelectedImageIndex = m_ImageList.Images.Count - 1;
                    signalNode.Tag = binarySignal;
                    if (binarySignal.Selected)
                    {
                        signalNode.Select();
                    }
                }

                // The binary tab opens by itself only when neither force flag is set, no analog
                // signal was pre-selected and at least one binary signal exists.
                if (!forceAnalogSignals)
                {
                    if (!forceBinarySignals)
                    {
                        if (!signalSelected)
                        {
                            if (binarySignals.Count > 0)
                            {
                                this.tabControl1.SelectedTab = this.tabPage2;
                            }
                        }
                    }
                }
                // forceBinarySignals switches to the binary tab whatever the other conditions are;
                // forceAnalogSignals only blocks the automatic switch above.
                if (forceBinarySignals)
                {
                    this.tabControl1.SelectedTab = this.tabPage2;
                }
            }

            // The handlers are attached only after the nodes and the tab are set, so the
            // pre-selection and tab switch above do not trigger them.
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);

            this.treeView1.OnSelectionChanged += new EventHandler(treeView1_OnSelectionChanged);
            this.treeViewBinary.OnSelectionChanged += new EventHandler(treeViewBinary_OnSelectionChanged);

            this.treeView1.OnNodeSelected += new EventHandler(treeView1_OnNodeSelected);
            this.treeView1.OnNodeDeselected += new EventHandler(treeView1_OnNodeDeselected);

            // Both trees share the same node handlers, which use the type of node.Tag to decide
            // what to update.
            this.treeViewBinary.OnNodeSelected += new EventHandler(treeView1_OnNodeSelected);
            this.treeViewBinary.OnNodeDeselected += new EventHandler(treeView1_OnNodeDeselected);            

            // The tab change above ran before its handler was attached, so the handler is called
            // directly to load the grid and set the models' Selected flags for the starting tab.
            tabControl1_SelectedIndexChanged(null, null);
            this.treeView1.EndUpdate();
            this.treeViewBinary.EndUpdate();
        }

        /// <summary>
        /// Clears Selected on the model behind a deselected node. Signal and BinarySignal are
        /// tested first, any other tag is tried as YAxis, and nothing happens if that cast yields
        /// null.
        /// </summary>
        void treeView1_OnNodeDeselected(object sender, EventArgs e)
        {
            MultiSelectionTreeNode node = sender as MultiSelectionTreeNode;
            if (node != null)
            {
                if (node.Tag is torneTec.Visualization.Instruments.Adapter.Signal)
                {
                    torneTec.Visualization.Instruments.Adapter.Signal signal = node.Tag as torneTec.Visualization.Instruments.Adapter.Signal;
                    if (signal != null)
                    {
                        signal.Selected = false;
                    }
                }
                else
                    if (node.Tag is torneTec.Visualization.Instruments.Adapter.BinarySignal)
                    {
                        torneTec.Visualization.Instruments.Adapter.BinarySignal binarySignal = node.Tag as torneTec.Visualization.Instruments.Adapter.BinarySignal;
                        if (binarySignal != null)
                        {
                            binarySignal.Selected = false;
                        }
                    }
                    else
                    {
                        YAxis axis = node.Tag as torneTec.Visualization.Instruments.Adapter.YAxis;
                        if (axis != null)
                        {
                            axis.Selected = false;
                        }
                    }
            }
        }

        /// <summary>
        /// Counterpart of the deselect handler, setting Selected to true after the same type
        /// checks.
        /// </summary>
        void treeView1_OnNodeSelected(object sender, EventArgs e)
        {
            MultiSelectionTreeNode node = sender as MultiSelectionTreeNode;
            if (node != null) 
            {
                if (node.Tag is torneTec.Visualization.Instruments.Adapter.Signal)
                {
                    torneTec.Visualization.Instruments.Adapter.Signal signal = node.Tag as torneTec.Visualization.Instruments.Adapter.Signal;
                    if (signal != null)
                    {
                        signal.Selected = true;
                    }
                }
                else if (node.Tag is torneTec.Visualization.Instruments.Adapter.BinarySignal)
                {
                    torneTec.Visualization.Instruments.Adapter.BinarySignal binarySignal = node.Tag as torneTec.Visualization.Instruments.Adapter.BinarySignal;
                    if (binarySignal != null)
                    {
                        binarySignal.Selected = true;
                    }
                }
                else
                {
                    YAxis axis = node.Tag as torneTec.Visualization.Instruments.Adapter.YAxis;
                    if (axis != null)
                    {
                        axis.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Each selection handler acts only when its own tab is current, so calling both refreshes
        /// the grid from the visible tree alone.
        /// </summary>
        void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            treeView1_OnSelectionChanged(null, null);
            treeViewBinary_OnSelectionChanged(null, null);

            UpdateSelection();
        }
        

        /// <summary>
        /// Keeps the models' Selected flags in line with the visible tab: objects selected in the
        /// hidden tree are marked deselected and those in the shown tree selected, while the node
        /// selection inside the hidden tree is left as it was.
        /// </summary>
        private void UpdateSelection()
        {
            if (this.tabControl1.SelectedTab == tabPage1)
            {
                List<MultiSelectionTreeNode> selectedBinarySignals = this.treeViewBinary.SelectedNodes;
                foreach (MultiSelectionTreeNode node  in selectedBinarySignals)
                {
                    this.treeView1_OnNodeDeselected(node, null);
                }

                List<MultiSelectionTreeNode> selectedAnalogSignals = this.treeView1.SelectedNodes;
                foreach (MultiSelectionTreeNode node in selectedAnalogSignals)
                {
                    this.treeView1_OnNodeSelected(node, null);
                }
            }
            else
            {
                List<MultiSelectionTreeNode> selectedBinarySignals = this.treeViewBinary.SelectedNodes;
                foreach (MultiSelectionTreeNode node in selectedBinarySignals)
                {
                    this.treeView1_OnNodeSelected(node, null);
                }

                List<MultiSelectionTreeNode> selectedAnalogSignals = this.treeView1.SelectedNodes;
                foreach (MultiSelectionTreeNode node in selectedAnalogSignals)
                {
                    this.treeView1_OnNodeDeselected(node, null);
                }
            }
        }

        /// <summary>
        /// An empty or null selection clears the grid instead of leaving the previous objects in
        /// it.
        /// </summary>
        void treeViewBinary_OnSelectionChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == tabPage2)
            {
                List<MultiSelectionTreeNode> selectedNodes = this.treeViewBinary.SelectedNodes;
                if (selectedNodes != null)
                {
                    if (selectedNodes.Count > 0)
                    {
                        List<object> selectedObjects = new List<object>();
                        foreach (MultiSelectionTreeNode node in selectedNodes)
                        {
                            selectedObjects.Add(node.Tag);
                        }
                        // The Tags of all selected nodes, whatever mix of types they are, go to
                        // the grid together.
                        ConfigureMultipleObjects(selectedObjects.ToArray(), null, "Properties");
                    }
                    else
                    {
                        ConfigureSingleObject(null, null, "Properties");
                    }
                }
                else
                {
                    ConfigureSingleObject(null, null, "Properties");
                }
            }
        }

        void treeView1_OnSelectionChanged(object sender, EventArgs e)
        {
            if (this.tabControl1.SelectedTab == tabPage1)
            {
                List<MultiSelectionTreeNode> selectedNodes = this.treeView1.SelectedNodes;
                if (selectedNodes != null)
                {
                    if (selectedNodes.Count > 0)
                    {
                        List<object> selectedObjects = new List<object>();
                        foreach (MultiSelectionTreeNode node in selectedNodes)
                        {
                            selectedObjects.Add(node.Tag);
                        }
                        ConfigureMultipleObjects(selectedObjects.ToArray(), null, "Properties");
                    }
                    else
                    {
                        ConfigureSingleObject(null, null, "Properties");
                    }
                }
                else
                {
                    ConfigureSingleObject(null, null, "Properties");
                }
            }
        }

        /// <summary>
        /// Re-creates icons only for the selected nodes of the visible tab, since those are the
        /// objects the grid edits. New images are appended and each node is pointed at the last
        /// index, while the earlier images stay in the list.
        /// </summary>
        private void UpdateImageList()
        {
            if (this.tabControl1.SelectedTab == tabPage1)
            {
                Signal signal = null;

                List<MultiSelectionTreeNode> selectedNodes = this.treeView1.SelectedNodes;

                foreach (MultiSelectionTreeNode node in selectedNodes)
                {
                    signal = node.Tag as Signal;
                    if (signal != null)
                    {
                        this.m_ImageList.Images.Add(GetImage(signal.Color));
                        node.ImageIndex = m_ImageList.Images.Count - 1;
                        node.SelectedImageIndex = m_ImageList.Images.Count - 1;
                    }
                }
            }
            else
            {
                torneTec.Visualization.Instruments.Adapter.BinarySignal signal = null;

                List<MultiSelectionTreeNode> selectedNodes = this.treeViewBinary.SelectedNodes;

                foreach (MultiSelectionTreeNode node in selectedNodes)
                {
                    signal = node.Tag as torneTec.Visualization.Instruments.Adapter.BinarySignal;
                    if (signal != null)
                    {
                        this.m_ImageList.Images.Add(GetBinaryImage(signal.Color));
                        node.ImageIndex = m_ImageList.Images.Count - 1;
                        node.SelectedImageIndex = m_ImageList.Images.Count - 1;
                    }
                }
            }
        }


        /// <summary>
        /// Binary signals get a 12-pixel circle in the signal colour on a 16x16 bitmap, which sets
        /// them apart from the square analog icons.
        /// </summary>
        private Image GetBinaryImage(Color color)
        {
            Bitmap bmp = new Bitmap(16, 16);
            Graphics graphics = Graphics.FromImage(bmp);
            using (Brush brush = new SolidBrush(color))
                graphics.FillEllipse(brush, new Rectangle(1, 1, 12, 12));
            // The outline is drawn after the fill so that it stays visible over the edge of the
            // disk.
            graphics.DrawEllipse(Pens.DarkGray, new Rectangle(1, 1, 12, 12));
            graphics.Dispose();
            return bmp;
        }

        private Image GetImage(Color color)
        {
            Bitmap bmp = new Bitmap(16, 16);
            Graphics graphics = Graphics.FromImage(bmp);
            // Analog signals get a square: a 10x10 outline covering pixels 3 to 13, then a 9x9
            // fill covering 4 to 12, which sits inside the outline without covering it.
            graphics.DrawRectangle(Pens.DarkGray, new Rectangle(3, 3, 10, 10));
            using (Brush brush = new SolidBrush(color))
                graphics.FillRectangle(brush, new Rectangle(4, 4, 9, 9));
            graphics.Dispose();
            return bmp;
        }      
    }
}
