/*
 * Dialog that shows an XGrid over a set of objects: the constructor lays the grid over the
 * placeholder group box, Initialize passes the objects in, and OK confirms the grid's values
 * before closing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.Visualization.PropertyGrid;

namespace torneTec.Visualization.Instruments.Adapter {
    public class ConfigureCellDialog : Form {
        public ConfigureCellDialog() {
            InitializeComponent();

            // Created after InitializeComponent so that the placeholder's location and size,
            // applied from resources, exist to copy; anchoring on four sides resizes the grid with
            // the dialog.
            this.m_Grid = new XGrid();
            this.m_Grid.Parent = this;
            this.m_Grid.Location = this.placeholderPropGrid.Location;
            this.m_Grid.Size = this.placeholderPropGrid.Size;
            this.m_Grid.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_Grid.Show();
            this.m_Grid.ExpandAll();
        }

        private XGrid m_Grid;
        private IContainer components;
        private Button buttonOK;
        private GroupBox placeholderPropGrid;

        public void Initialize(object[] selectedObjects) {
            this.m_Grid.SelectedObjects = selectedObjects;
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            this.m_Grid.ConfirmValues();
            this.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// As the form's CancelButton, buttonOK is also clicked by Escape, which confirms the
        /// values too.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureCellDialog));
            this.buttonOK = new Button();
            this.placeholderPropGrid = new GroupBox();
            this.SuspendLayout();

            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = DialogResult.Cancel;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);

            resources.ApplyResources(this.placeholderPropGrid, "placeholderPropGrid");
            this.placeholderPropGrid.Name = "placeholderPropGrid";
            this.placeholderPropGrid.TabStop = false;

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.placeholderPropGrid);
            this.Controls.Add(this.buttonOK);
            this.Name = "ConfigureCellDialog";
            this.ResumeLayout(false);
        }
    }
}
