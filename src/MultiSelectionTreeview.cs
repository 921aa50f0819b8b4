/*
 * Keeps its own list of selected nodes beside the native single SelectedNode, so several nodes can
 * be highlighted at once. Clicks are handled in OnMouseDown and other native selection changes in
 * OnAfterSelect, with the same rules: a plain click replaces the selection, Ctrl toggles a node,
 * and Shift selects the visible range from the anchor m_LastSelectedNode. Unless
 * MultiHierarchiesSelection is set, a node added with Ctrl on a different tree level than the
 * selection is refused. With UseCtrlKeyForMultipleSelection, WndProc sends Ctrl+arrow key-downs to
 * OnKeyDown. OnDrawNode paints the selection from each node's IsSelected flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace torneTec.Visualization.Instruments.Adapter
{
    public class MultiSelectionTreeView : TreeView
    {
        #region Public Events
        /// <summary>
        /// Raised by SelectionChanged, with this control as sender and null arguments, after each
        /// mouse-down on a node and each handled AfterSelect; it can fire when nothing changed,
        /// such as after a refusal.
        /// </summary>
        public event EventHandler OnSelectionChanged;
        /// <summary>
        /// Both node events use the affected node as sender and null arguments, and fire only when
        /// Select or UnSelect actually changes the node's IsSelected flag.
        /// </summary>
        public event EventHandler OnNodeSelected;
        public event EventHandler OnNodeDeselected;
        #endregion


        #region Constants
        private const int WM_KEYDOWN = 0x100;
        /// <summary>
        /// These values are matched against the whole lParam of a key-down message in WndProc, not
        /// against a key code, so a key-down carrying any other lParam is not rerouted.
        /// </summary>
        private const int VK_LEFT = 0x014B0001;
        private const int VK_UP = 0x01480001;
        private const int VK_RIGHT = 0x014D0001;
        private const int VK_DOWN = 0x01500001;
        #endregion Constants

        #region Private Members
        //this is the main member
        private List<MultiSelectionTreeNode> m_SelectedNodes = new List<MultiSelectionTreeNode>();
        private bool m_MultiSelectionMode = false;
        private bool m_MultiHierarchiesSelection = false;

        /// <summary>
        /// Anchor for Shift ranges and the node Ctrl+key navigation starts from; it is set by an
        /// allowed non-Shift click or AfterSelect and reset to SelectedNode on each Ctrl key-down,
        /// while Shift actions leave it in place.
        /// </summary>
        private MultiSelectionTreeNode m_LastSelectedNode = null;
        private ToolTip m_ToolTip = new ToolTip();
        /// <summary>
        /// True from a mouse-down until the AfterSelect or mouse-up that follows it; while it is
        /// set, OnAfterSelect skips its selection logic.
        /// </summary>
        private bool m_bBlockSelectEvent = false;

        private const int VK_UP_FAST = 0x41480001;
        private const int VK_DOWN_FAST = 0x41500001;

        private bool m_UseCtrlForMultipleSelection = false;
        private bool m_AllowScrollingWithCtrl = false;

        /// <summary>
        /// Drawn as a solid rectangle under the dotted focus rectangle in OnDrawNode; it is
        /// recomputed whenever system colors change.
        /// </summary>
        private Color m_FocusBorderColor;
        #endregion Private Members

        #region C'tor / D'tor
        public MultiSelectionTreeView()
        {
            // OwnerDrawText routes node text drawing through OnDrawNode, which is where the
            // multiple selection becomes visible.
            this.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.MultiSelectionMode = true;
            this.MultiHierarchiesSelection = false;

            // Called once here with null arguments so the focus color is set before the first
            // paint, not only after a system color change.
            OnSystemColorsChanged(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_ToolTip.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion C'tor / D'tor    

        #region Protected Members
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            OperatingSystem os = Environment.OSVersion;
            // Picks the focus border color from the operating system's major version and, for
            // major version 5 or lower, from whether visual styles are supported.
            if (os != null && os.Version.Major <= 5)
            {
                if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
                {
                    m_FocusBorderColor = Color.FromArgb(0xCE, 0x95, 0x3A);
                }
                else
                {
                    m_FocusBorderColor = Color.White;
                }
            }
            else
            {
                m_FocusBorderColor = Color.FromArgb(0xCC, 0x66, 0x00);
            }
        }
        #endregion Protected Members

        #region Public Properties
        [Category("MultipleSelection")]
        public bool MultiSelectionMode
        {
            get { return m_MultiSelectionMode; }
            set { m_MultiSelectionMode = value; }
        }

        [Category("MultipleSelection")]
        public bool AllowScrollingWithCtrl
        {
            get { return m_AllowScrollingWithCtrl; }
            set { m_AllowScrollingWithCtrl = value; }
        }

        [Category("MultipleSelection")]
        public bool UseCtrlKeyForMultipleSelection
        {
            get { return m_UseCtrlForMultipleSelection; }
            set { m_UseCtrlForMultipleSelection = value; }
        }

        [Category("MultipleSelection")]
        public bool MultiHierarchiesSelection
        {
            get { return m_MultiHierarchiesSelection; }
            set { m_MultiHierarchiesSelection = value; }
        }

        [Browsable(false)]
        public List<MultiSelectionTreeNode> SelectedNodes
        {
            get
            {
                // Returns the live list, not a copy; adding or removing through it bypasses Select
                // and UnSelect, so the nodes' IsSelected flags and the node events do not follow.
                return m_SelectedNodes;
            }
        }      
        #endregion Public Properties

        #region Public Functions
        /// <summary>
        /// The IsSelected check keeps a node from entering the list twice and keeps OnNodeSelected
        /// from firing for a node already selected. The repainted area is the node bounds grown by
        /// 10 pixels on each side, so the edges of the focus rectangle repaint too.
        /// </summary>
        public void Select(MultiSelectionTreeNode node)
        {
            m_ToolTip.Active = false;
            if (node.IsSelected == false)
            {
                node.IsSelected = true;
                m_SelectedNodes.Add(node);
                Rectangle nodeBounds = node.Bounds;
                nodeBounds.Inflate(10, 10);
                Invalidate(nodeBounds);

                if (OnNodeSelected != null)
                {
                    OnNodeSelected(node, null);
                }
            }
        }
        /// <summary>
        /// Mirror of Select: it does nothing for a node that is not selected; otherwise it clears
        /// the flag, removes the node from the list, repaints the same enlarged area and raises
        /// OnNodeDeselected.
        /// </summary>
        public void UnSelect(MultiSelectionTreeNode node)
        {
            m_ToolTip.Active = false;
            if (node.IsSelected == true)
            {
                node.IsSelected = false;

                m_SelectedNodes.Remove(node);

                Rectangle nodeBounds = node.Bounds;
                nodeBounds.Inflate(10, 10);
                Invalidate(nodeBounds);

                if (OnNodeDeselected != null)
                {
                    OnNodeDeselected(node, null);
                }
            }
        }
        #endregion Public Functions

        #region Protected Functions
        /// <summary>
        /// Custom painting applies only to MultiSelectionTreeNode items while MultiSelectionMode is
        /// on and the bounds X is not -1; everything else falls through to DrawDefault.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            MultiSelectionTreeNode node = e.Node as MultiSelectionTreeNode;
            if (node != null && m_MultiSelectionMode == true)
            {
                Rectangle bounds = e.Bounds;
                if (bounds.X != -1)
                {
                    Font nodeFont = node.NodeFont;
                    if (nodeFont == null)
                    {
                        nodeFont = this.Font;
                    }

                    Brush brush;
                    Brush fBrush;
                    // Selected nodes use the system highlight brushes; others get new brushes from
                    // the node's own colors, falling back to the tree's colors when a node color
                    // is Color.Empty.
                    if (node.IsSelected == true)
                    {
                        fBrush = SystemBrushes.HighlightText;
                        brush = SystemBrushes.Highlight;
                    }
                    else
                    {
                        if (node.ForeColor != Color.Empty)
                        {
                            fBrush = new SolidBrush(node.ForeColor);
                        }
                        else
                        {
                            fBrush = new SolidBrush(node.TreeView.ForeColor);
                        }

                        if (node.BackColor != Color.Empty)
                        {
                            brush = new SolidBrush(node.BackColor);
                        }
                        else
                        {
                            brush = new SolidBrush(node.TreeView.BackColor);
                        }
                    }

                    e.Graphics.FillRectangle(brush, e.Bounds);
                    e.Graphics.DrawString(e.Node.Text, nodeFont, fBrush, bounds.X, bounds.Y + 1);

                    // The solid pen in m_FocusBorderColor is drawn first and the black dotted pen
                    // over it, so the gaps between the dots show that color. The height is reduced
                    // by 1 so the bottom edge stays inside the node bounds.
                    if ((e.State & TreeNodeStates.Focused) != 0)
                    {
                        using (Pen pen = new Pen(Color.Black))
                        {
                            using (Pen flickerGuardPen = new Pen(m_FocusBorderColor))
                            {
                                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height - 1);
                                e.Graphics.DrawRectangle(flickerGuardPen, r);
                                e.Graphics.DrawRectangle(pen, r);

                            }
                        }
                    }
                    // Only the brushes created above are disposed; the system brushes used for
                    // selected nodes are shared and must not be disposed.
                    if (node.IsSelected == false)
                    {
                        brush.Dispose();
                        fBrush.Dispose();
                    }
                    // Returning here skips DrawDefault, so native drawing does not paint over this
                    // node.
                    return;
                }
            }
            e.DrawDefault = true;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // This suppresses the OnAfterSelect selection logic that the base mouse handling can
            // raise, so a click is processed only once, here. OnAfterSelect clears the flag again,
            // or OnMouseUp when the click raised no AfterSelect.
            m_bBlockSelectEvent = true;
            base.OnMouseDown(e);

            // Only a hit on a MultiSelectionTreeNode is handled; clicks on empty space or on other
            // node types change nothing here.
            TreeNode nodeAtPoint = this.HitTest(e.X, e.Y).Node;
            if (nodeAtPoint != null)
            {
                MultiSelectionTreeNode snode = nodeAtPoint as MultiSelectionTreeNode;
                if (snode != null)
                {
                    // Shift takes priority over Ctrl, so Shift+Ctrl+click still selects a range,
                    // and the anchor stays where it was.
                    if ((Control.ModifierKeys & Keys.Shift) != 0)
                    {
                        SelectRange(m_LastSelectedNode, snode);
                    }
                    else if (IsMultiHierarchySelectionAllowed(snode))
                    {
                        // The anchor moves only on an allowed click, so a refused Ctrl+click
                        // leaves the previous anchor in place for later Shift ranges.
                        m_LastSelectedNode = snode;
                        // unselect all Nodes 
                        if ((Control.ModifierKeys & Keys.Control) == 0)
                        {
                            // Nodes are collected first and unselected afterwards, so
                            // m_SelectedNodes is not enumerated while it may be changing.
                            List<MultiSelectionTreeNode> nodes2Unselect = new List<MultiSelectionTreeNode>();

                            foreach (MultiSelectionTreeNode node in m_SelectedNodes)
                            {
                                if (node != snode)
                                {
                                    nodes2Unselect.Add(node);
                                }
                            }

                            foreach (MultiSelectionTreeNode node in nodes2Unselect)
                            {
                                node.UnSelect();
                            }
                        }

                        // With Ctrl held, a selected node is toggled off; otherwise the clicked
                        // node is selected, so a plain click on an already selected node leaves it
                        // as the only selection.
                        if (snode.IsSelected == true && (Control.ModifierKeys & Keys.Control) != 0)
                        {
                            snode.UnSelect();
                        }
                        else
                        {
                            snode.Select();
                        }

                    }
                    else
                    {
                        m_ToolTip.Active = true;
                        m_ToolTip.UseFading = true;
                        // A refusal needs an existing selection; when it was made through Select
                        // and no click set the anchor, the tip is shown at its first node.
                        m_ToolTip.Show("Multiple selection of axes and signals is not possible !", this, (m_LastSelectedNode ?? m_SelectedNodes[0]).Bounds.Location, 5000);
                    }
                    SelectionChanged();
                }
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // For example, a click on the node that is already SelectedNode raises no AfterSelect,
            // so the block ends here.
            m_bBlockSelectEvent = false;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            bool bSelected = false;
            MultiSelectionTreeNode newNode = null;
            // This path needs Ctrl alone, with no other modifier, and
            // UseCtrlKeyForMultipleSelection set; the anchor is then reset to the focused
            // SelectedNode before moving.
            if (Control.ModifierKeys == Keys.Control && m_UseCtrlForMultipleSelection == true)
            {
                m_LastSelectedNode = this.SelectedNode as MultiSelectionTreeNode;
                if (m_LastSelectedNode != null)
                {
                    if (e.KeyCode == Keys.Down)
                    {
                        newNode = m_LastSelectedNode.NextVisibleNode as MultiSelectionTreeNode;
                    }
                    else if (e.KeyCode == Keys.Up)
                    {
                        newNode = m_LastSelectedNode.PrevVisibleNode as MultiSelectionTreeNode;
                    }
                    else if (e.KeyCode == Keys.Left)
                    {
                        // Left goes from a child to its parent; on a root node it only collapses
                        // that node and does not move the focus.
                        if (m_LastSelectedNode.Level >= 1)
                        {
                            newNode = m_LastSelectedNode.Parent as MultiSelectionTreeNode;
                        }
                        else
                        {
                            if (m_LastSelectedNode.IsExpanded)
                            {
                                m_LastSelectedNode.Collapse();
                            }

                        }
                    }
                    else if (e.KeyCode == Keys.Right)
                    {
                        // Right acts only on root nodes: an expanded root moves the focus to the
                        // next visible node, normally its first child, and a collapsed root is
                        // expanded; on deeper levels Right does nothing.
                        if (m_LastSelectedNode.Level == 0)
                        {
                            if (m_LastSelectedNode.IsExpanded)
                            {
                                newNode = m_LastSelectedNode.NextVisibleNode as MultiSelectionTreeNode;
                            }
                            else
                            {
                                m_LastSelectedNode.Expand();
                            }
                        }
                    }
                    else if (e.KeyCode == Keys.Space)
                    {
                        // Space toggles the focused node. Because Ctrl is held, it faces the same
                        // level check as a Ctrl+click: with a level-0 node selected, Space on a
                        // level-1 node shows the tooltip instead.
                        if (IsMultiHierarchySelectionAllowed(m_LastSelectedNode))
                        {
                            if (m_LastSelectedNode.IsSelected == true)
                            {
                                m_LastSelectedNode.UnSelect();
                            }
                            else
                            {
                                m_LastSelectedNode.Select();
                            }
                        }
                        else
                        {
                            m_ToolTip.Active = true;
                            m_ToolTip.UseFading = true;
                            m_ToolTip.Show("Multiple selection of axes and signals is not possible !", this, m_LastSelectedNode.Bounds.Location, 5000);
                        }
                    }
                    // Setting SelectedNode raises AfterSelect, whose Ctrl path can toggle the new
                    // node; the IsSelected value read beforehand is applied again afterwards, so
                    // moving the focus leaves the node's selection as it was.
                    if (newNode != null)
                    {
                        bSelected = newNode.IsSelected;
                        this.SelectedNode = newNode;
                        if (bSelected == false)
                        {
                            newNode.UnSelect();
                        }
                        else
                        {
                            newNode.Select();
                        }
                        if (e.KeyCode == Keys.Space)
                        {
                            if (newNode.IsSelected)
                            {
                                newNode.Select();
                            }
                            else
                            {
                                newNode.UnSelect();
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Handles native selection changes with the same rules as OnMouseDown, except that a
        /// refused node gets no tooltip.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (m_bBlockSelectEvent == false)
            {
                TreeNode nodeAtPoint = e.Node;
                if (nodeAtPoint != null)
                {
                    MultiSelectionTreeNode snode = nodeAtPoint as MultiSelectionTreeNode;
                    if (snode != null)
                    {
                        if ((Control.ModifierKeys & Keys.Shift) != 0)
                        {
                            SelectRange(m_LastSelectedNode, snode);
                        }
                        else if (IsMultiHierarchySelectionAllowed(snode))
                        {

                            m_LastSelectedNode = snode;
                            // unselect all Nodes 
                            if ((Control.ModifierKeys & Keys.Control) == 0)
                            {
                                List<MultiSelectionTreeNode> nodes2Unselect = new List<MultiSelectionTreeNode>();

                                foreach (MultiSelectionTreeNode node in m_SelectedNodes)
                                {
                                    if (node != snode)
                                    {
                                        nodes2Unselect.Add(node);
                                    }
                                }

                                foreach (MultiSelectionTreeNode node in nodes2Unselect)
                                {
                                    node.UnSelect();
                                }
                            }

                            if (snode.IsSelected == true && (Control.ModifierKeys & Keys.Control) != 0)
                            {
                                snode.UnSelect();
                            }
                            else
                            {
                                snode.Select();
                            }

                        }
                        SelectionChanged();
                    }
                }
            }
            m_bBlockSelectEvent = false;
        }

        protected override void WndProc(ref Message m)
        {
            // Key-downs are rerouted only when Ctrl-based multiple selection is on and scrolling
            // with Ctrl is not allowed; otherwise every message goes straight to the base control.
            if (!m_UseCtrlForMultipleSelection || m_AllowScrollingWithCtrl)
            {
                base.WndProc(ref m);
                return;
            }
            Keys lastKey = Keys.None;
            //disable- Scrolling - if Ctrl is pressed
            if (m.Msg == WM_KEYDOWN)
            {
                switch (m.LParam.ToInt32())
                {
                    case VK_UP:
                    case VK_UP_FAST:
                        lastKey = Keys.Up;
                        break;
                    case VK_DOWN:
                    case VK_DOWN_FAST:
                        lastKey = Keys.Down;
                        break;
                    case VK_LEFT:
                        lastKey = Keys.Left;
                        break;
                    case VK_RIGHT:
                        lastKey = Keys.Right;
                        break;
                }
            }
            // A matched arrow key with exactly Ctrl held goes to OnKeyDown instead of the base
            // control, so the native tree neither scrolls nor moves its selection for that
            // message.
            if (Control.ModifierKeys == Keys.Control && lastKey != Keys.None)
            {
                OnKeyDown(new KeyEventArgs(lastKey));
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        #endregion Protected Functions

        #region Private Functions
        /// <summary>
        /// The answer is true when neither Shift nor Ctrl is held, when nothing is selected, or
        /// when the node has the same Level as the first selected node. Setting
        /// MultiHierarchiesSelection makes it true in every case. For example, with a level-0 node
        /// selected, a Ctrl+click on a level-1 node gives false.
        /// </summary>
        private bool IsMultiHierarchySelectionAllowed(MultiSelectionTreeNode multiNode)
        {
            bool Result = true;
            if (IsSingleMouseSelection() == false &&
                    m_SelectedNodes.Count > 0 &&
                    m_SelectedNodes[0].Level != multiNode.Level)
            {
                Result = false;
            }
            return Result | this.m_MultiHierarchiesSelection;
        }


        /// <summary>
        /// Compares only Level, so nodes at the same depth under different parents count as the
        /// same hierarchy; a null on either side gives false.
        /// </summary>
        private bool IsSameHierarchy(MultiSelectionTreeNode nodeA, MultiSelectionTreeNode nodeB)
        {
            bool Result = false;
            if (nodeA != null && nodeB != null)
            {
                Result = (nodeA.Level == nodeB.Level);
            }
            return Result;
        }

        /// <summary>
        /// True unless Shift or Ctrl is held; other modifiers such as Alt are ignored.
        /// </summary>
        private bool IsSingleMouseSelection()
        {
            bool Result = true;
            if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) != 0)
            {
                Result = false;
            }

            return Result;
        }

        /// <summary>
        /// Replaces the selection with the visible nodes between the two ends, inclusive, walking
        /// NextVisibleNode; the walk stops early at a visible node that is not a
        /// MultiSelectionTreeNode, and a missing end defaults to the first root node. Example: the
        /// visible order is A, A1, A2, B, B1, with roots A and B. With anchor A1, Shift on B1 and
        /// the one-level limit on, A1, A2 and B1 are selected and everything else is unselected.
        /// </summary>
        private void SelectRange(MultiSelectionTreeNode firstNode, MultiSelectionTreeNode secondNode)
        {
            if (firstNode == null)
            {
                firstNode = this.Nodes[0] as MultiSelectionTreeNode;
            }
            if (secondNode == null)
            {
                secondNode = this.Nodes[0] as MultiSelectionTreeNode;
            }

            //exchange if firstNode0's position is before the secondNode 
            ExchangeNodePositionIfNecessary(ref firstNode, ref secondNode);

            List<MultiSelectionTreeNode> nodes2Select = new List<MultiSelectionTreeNode>();
            MultiSelectionTreeNode node = firstNode;
            while (node != null)
            {
                // When the one-level limit is on, only nodes on the anchor's level within the
                // range are taken; without an anchor, on the level of the first root node.
                if (m_MultiHierarchiesSelection == true || IsSameHierarchy(m_LastSelectedNode ?? this.Nodes[0] as MultiSelectionTreeNode, node))
                {
                    nodes2Select.Add(node);
                }
                if (node == secondNode)
                {
                    break;
                }
                node = node.NextVisibleNode as MultiSelectionTreeNode;
            }
            // Nodes outside the range are unselected first, and only nodes not yet selected are
            // then selected, so nodes already inside the range raise no events.
            List<MultiSelectionTreeNode> nodes2Unselect = new List<MultiSelectionTreeNode>();
            foreach (MultiSelectionTreeNode nodeSelected in m_SelectedNodes)
            {
                if (nodes2Select.Contains(nodeSelected) == false)
                {
                    nodes2Unselect.Add(nodeSelected);
                }
            }

            foreach (MultiSelectionTreeNode nodeUnSelected in nodes2Unselect)
            {
                nodeUnSelected.UnSelect();
            }

            foreach (MultiSelectionTreeNode nodeSelected in nodes2Select)
            {
                if (nodeSelected.IsSelected == false)
                {
                    nodeSelected.Select();
                }
            }
        }

        /// <summary>
        /// Searches forward from firstNode through the visible nodes; if secondNode is found the
        /// order is kept, otherwise the two are swapped. The same node passed twice is swapped with
        /// itself, which changes nothing.
        /// </summary>
        private void ExchangeNodePositionIfNecessary(ref MultiSelectionTreeNode firstNode, ref MultiSelectionTreeNode secondNode)
        {
            MultiSelectionTreeNode node = firstNode.NextVisibleNode as MultiSelectionTreeNode;
            while (node != null)
            {
                if (node == secondNode)
                {
                    return;
                }
                node = node.NextVisibleNode as MultiSelectionTreeNode;
            }

            node = firstNode;
            firstNode = secondNode;
            secondNode = node;
        }

        private void SelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(this, null);
            }
            UpdateImageList();
        }
        private void UpdateImageList()
        {
            foreach (MultiSelectionTreeNode node in m_SelectedNodes)
            {

            }
        }
        #endregion Private Functions




    }
}
