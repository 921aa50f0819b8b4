using System.Windows.Forms;

namespace torneTec.Visualization.Instruments.Adapter
{
    /// <summary>
    /// Class for extending the treenode functionality.
    /// </summary>
    public class MultiSelectionTreeNode : System.Windows.Forms.TreeNode
    {
        /// <summary>
        /// selected member.
        /// </summary>
        private bool m_Selected;

        #region public Methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public MultiSelectionTreeNode(string text) : base(text)
        {
        }
        
        /// <summary>
        /// Gets or sets true if the node is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
            }
        }

        /// <summary>
        /// Selects the node.
        /// </summary>
        public void Select()
        {
            // Selection goes through the owning MultiSelectionTreeView, which is expected to set
            // IsSelected. A node that has no tree, or sits in another tree type, is not changed.
            if (!this.m_Selected && this.MultiSelectionTreeView != null)
            {
                this.MultiSelectionTreeView.Select(this);
            }
        }

        /// <summary>
        /// Unselects the node.
        /// </summary>
        public void UnSelect()
        {
            if (this.m_Selected && this.MultiSelectionTreeView != null)
            {
                this.MultiSelectionTreeView.UnSelect(this);
            }
        }

        #endregion

        #region private Methods
       
        /// <summary>
        /// Gets the treeview instance of the node.
        /// </summary>
        private MultiSelectionTreeView MultiSelectionTreeView
        {
            get
            {
                // Null when the node is not in a tree, or the tree is not a
                // MultiSelectionTreeView.
                return (TreeView as MultiSelectionTreeView);
            }
        }
        #endregion
    }
}
