namespace Binder.CustomControls
{
    partial class TableControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _database is Binder.ZALRONORProgramEditorTime.Common.IBObservableCollection)
            {
                // detach from the database that outlives this control
                ((Binder.ZALRONORProgramEditorTime.Common.IBObservableCollection)_database).BCollectionChanged -= this.FitWholeTableToDatabase;
                ((Binder.ZALRONORProgramEditorTime.Common.IBObservableCollection)_database).BPropertyChanged -= this.FitTableCellToProperty;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle gridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle gridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle gridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableVisibleMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.belowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.doubleBufferedDataGrid1 = new Binder.HelperClasses.DoubleBufferedDataGrid();
            this.tableVisibleMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doubleBufferedDataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.tableVisibleMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.insertToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.addToolStripMenuItem});
            this.tableVisibleMenu.Name = "contextMenuStrip1";
            this.tableVisibleMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tableVisibleMenu.Size = new System.Drawing.Size(151, 114);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            // 
            // insertToolStripMenuItem
            // 
            this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
            this.insertToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            this.insertToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.insertToolStripMenuItem.Text = "Insert";
            this.insertToolStripMenuItem.Click += new System.EventHandler(this.insertToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addAboveToolStripMenuItem,
            this.belowToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.addToolStripMenuItem.Text = "Add New";
            // 
            // addAboveToolStripMenuItem
            // 
            this.addAboveToolStripMenuItem.Name = "addAboveToolStripMenuItem";
            this.addAboveToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.addAboveToolStripMenuItem.Text = "Above";
            this.addAboveToolStripMenuItem.Click += new System.EventHandler(this.addAboveToolStripMenuItem_Click);
            // 
            // belowToolStripMenuItem
            // 
            this.belowToolStripMenuItem.Name = "belowToolStripMenuItem";
            this.belowToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.belowToolStripMenuItem.Text = "Below";
            this.belowToolStripMenuItem.Click += new System.EventHandler(this.belowToolStripMenuItem_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Copy";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.Text = "Insert";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "Paste";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 3;
            this.menuItem4.Text = "Delete";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem6,
            this.menuItem7});
            this.menuItem5.Text = "Add New";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 0;
            this.menuItem6.Text = "Above";
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            this.menuItem7.Text = "Below";
            // 
            // doubleBufferedDataGrid1
            // 
            this.doubleBufferedDataGrid1.AllowUserToAddRows = false;
            this.doubleBufferedDataGrid1.AllowUserToDeleteRows = false;
            this.doubleBufferedDataGrid1.AllowUserToResizeColumns = false;
            this.doubleBufferedDataGrid1.AllowUserToResizeRows = false;
            this.doubleBufferedDataGrid1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.doubleBufferedDataGrid1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            gridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            gridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            gridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.doubleBufferedDataGrid1.ColumnHeadersDefaultCellStyle = gridViewCellStyle1;
            this.doubleBufferedDataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.doubleBufferedDataGrid1.ContextMenuStrip = this.tableVisibleMenu;
            gridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            gridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            gridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.doubleBufferedDataGrid1.DefaultCellStyle = gridViewCellStyle2;
            this.doubleBufferedDataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferedDataGrid1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferedDataGrid1.Name = "doubleBufferedDataGrid1";
            gridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            gridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            gridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            gridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            gridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            gridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            gridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.doubleBufferedDataGrid1.RowHeadersDefaultCellStyle = gridViewCellStyle3;
            this.doubleBufferedDataGrid1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.doubleBufferedDataGrid1.ShowEditingIcon = false;
            this.doubleBufferedDataGrid1.Size = new System.Drawing.Size(403, 346);
            this.doubleBufferedDataGrid1.TabIndex = 1;
            this.doubleBufferedDataGrid1.VirtualMode = true;
            // 
            // TableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doubleBufferedDataGrid1);
            this.Name = "TableControl";
            this.Size = new System.Drawing.Size(403, 346);
            this.tableVisibleMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doubleBufferedDataGrid1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip tableVisibleMenu;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertToolStripMenuItem;
        private HelperClasses.DoubleBufferedDataGrid doubleBufferedDataGrid1;
        private System.Windows.Forms.ToolStripMenuItem addAboveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem belowToolStripMenuItem;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.MenuItem menuItem7;

    }
}
