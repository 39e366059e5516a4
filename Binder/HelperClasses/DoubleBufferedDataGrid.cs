/*
 * A grid that turns Enter into left-to-right cell movement, with double buffering, drop support
 * and header-free clipboard copy enabled on construction.
 */
using System.Windows.Forms;

namespace Binder.HelperClasses
{
    public class DoubleBufferedDataGrid : DataGridView
    {
        public DoubleBufferedDataGrid()
        {
            this.DoubleBuffered = true;
            this.AllowDrop = true;
            this.ClipboardCopyMode =
   DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg,           System.Windows.Forms.Keys keyData)
        {
            if ( CurrentCell != null )
            {
                int col = CurrentCell.ColumnIndex;
                int row = CurrentCell.RowIndex;

                if (keyData == System.Windows.Forms.Keys.Return)
                {
                    // At the last column Enter wraps to column 0 of the next row; on the grid's
                    // final cell it reassigns that same cell, so focus stays put.
                    if (col == Columns.Count - 1)
                    {
                        if (row == RowCount - 1)
                            this.CurrentCell = this[col, row];
                        else
                            this.CurrentCell = this[0, row + 1];
                    }
                    else
                        this.CurrentCell = this[col + 1, row];
                    // Returning true consumes the key, so the base grid's own Enter handling does
                    // not also run.
                    return true;
                }
                else
                    return base.ProcessCmdKey(ref msg, keyData);
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
