/*
 * Edits the rows and cells of a WinForms ListView by index. The bool results are true when an
 * exception is caught and false after a completed change, while rejected input gives false in the
 * row methods but true in most of the table methods. RowInsertByNo inserts an item and then fills
 * it through TableAddRow, which writes each value through TableAddValue. TableAddValue pads the
 * list with empty rows and sub-items so that any row and column index can be written. Null entries
 * in the callers' arrays are replaced in place with empty strings.
 */
using System.Windows.Forms;
using Binder.LogFile;

namespace Binder.ListViewTools
{
    public static class BListViewTools
    {
        public static bool RowDeleteByNo(ref ListView lv, int i32RowNo)
        {
            if (i32RowNo < 0) return false;
            if (lv == null) return false;
            if (lv.Items == null) return false;
            if (!(lv.Items.Count > 0)) return false;
            // The index must refer to an existing item; an empty list or an index out of range
            // returns false with no change.
            if (!(i32RowNo < lv.Items.Count)) return false;

            try
            {
                lv.Items.RemoveAt(i32RowNo);
                lv.Refresh();
                return false;
            }
            catch
            {
                return true;
            }
        }

        public static bool RowInsertByNo(ref ListView lv, int i32RowNo, string[] strRowValues)
        {
            if (i32RowNo < 0) return false;
            if (lv == null) return false;
            if (lv.Items == null) return false;
            if (!(lv.Items.Count > 0)) return false;
            // Insertion is only allowed before an existing item, so this cannot append at the end
            // or add to an empty list.
            if (!(i32RowNo < lv.Items.Count)) return false;
            if (strRowValues == null) return false;
            if (!(strRowValues.Length > 0)) return false;

            if (strRowValues[0] == null) strRowValues[0] = string.Empty;
            try
            {
                // The new item takes the first value as its text, then TableAddRow writes every
                // value into the row at the same index, including column 0 again.
                lv.Items.Insert(i32RowNo, strRowValues[0]);
                lv.Refresh();
                TableAddRow(ref lv, i32RowNo, strRowValues);
                return false;
            }
            catch (System.Exception e)
            {
                new BLogFile().LogEvents(e);
                return true;
            }
        }

        public static void RowDeleteAll(ref ListView lv)
        {
            lv.Items.Clear();
            lv.Refresh();
        }

        public static string[] RowGetAll(ListView lv, int i32RowNo)
        {
            if (lv == null || i32RowNo < 0) return null;
            try
            {
                // Copies the text of every sub-item, where sub-item 0 is the item's own text; a
                // row index past the end throws and yields null.
                string[] strValues = new string[lv.Items[i32RowNo].SubItems.Count];
                for (int i32 = 0; i32 < strValues.Length; i32++) strValues[i32] = lv.Items[i32RowNo].SubItems[i32].Text;
                return strValues;
            }
            catch
            {
                return null;
            }
        }

        public static bool TableAddNewRow2SelectedItem(ListViewItem lvItem, string[] strLineText)
        {
            if (lvItem == null) return true;
            if (strLineText == null) return true;
            if (!(strLineText.Length > 0)) return true;
            for (int i32 = 0; i32 < strLineText.Length; i32++)
            {
                if (strLineText[i32] == null) strLineText[i32] = string.Empty;
                // Existing sub-items are overwritten and extra values are appended, so sub-items
                // beyond the array's length keep their old text.
                if (i32 < lvItem.SubItems.Count) lvItem.SubItems[i32].Text = strLineText[i32];
                else lvItem.SubItems.Add(strLineText[i32]);
            }
            lvItem.Text = strLineText[0];
            return false;
        }

        public static bool TableAddRow(ref ListView lv, int iStartRow, string[][] strRowText)
        {
            // The row index also indexes the array, so earlier rows are skipped. For example,
            // iStartRow 2 with 4 arrays writes rows 2 and 3 from strRowText[2] and strRowText[3].
            for (int iRow = iStartRow; iRow < strRowText.Length; iRow++)
                TableAddRow(ref lv, iRow, strRowText[iRow]);
            return false;
        }

        public static bool TableAddRow(ref ListView lv, int iRow, string[] strRowText)
        {
            if (strRowText == null) return true;
            if (!(strRowText.Length > 0)) return false;
            if (lv == null) return true;
            if (iRow < 0) return true;

            for (int iColumn = 0; iColumn < strRowText.Length; iColumn++)
            {
                if (strRowText[iColumn] == null) strRowText[iColumn] = string.Empty;
                // Passes true so that an exception while writing a cell gets logged; the result of
                // TableAddValue is not checked.
                TableAddValue(ref lv, iColumn, iRow, strRowText[iColumn], true);
            }
            return false;
        }

        public static bool TableAddValue(ref ListView lv, int iColumn, int iRow, string strText, bool blDebugLog)
        {
            try
            {
                if (!(iRow < lv.Items.Count))
                {
                    // Pads with empty items up to and including iRow: with 2 items and iRow 4, 5 -
                    // 2 = 3 items are added, giving indices 0 to 4.
                    int i32Free = (iRow + 1) - lv.Items.Count; ;
                    for (int a = 0; a < i32Free; a++) lv.Items.Add(string.Empty);
                }

                if (!(iColumn < lv.Items[iRow].SubItems.Count))
                {
                    // Pads sub-items the same way; iColumn 3 on a row with one sub-item adds three
                    // empty sub-items before writing.
                    int i32Free = (iColumn + 1) - lv.Items[iRow].SubItems.Count;
                    for (int a = 0; a < i32Free; a++) lv.Items[iRow].SubItems.Add(string.Empty);
                }

                lv.Items[iRow].SubItems[iColumn].Text = strText;
            }
            catch (System.Exception e)
            {
                if (blDebugLog) new BLogFile().LogEvents(e);
                return true;
            }

            return false;
        }
    }
}
