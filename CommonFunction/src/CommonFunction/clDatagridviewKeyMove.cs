/*
 * Both methods swap the display positions of the grid's first and last visible columns, then move
 * the current cell one row up or down. Any exception in the block is swallowed. Because the swap
 * runs first, a failed row move still leaves the columns swapped.
 */
using System;
using System.Windows.Forms;

namespace CommonFunction
{
    public  class clDatagridviewKeyMove
    {
        /// <summary>
        /// 前移一列
        /// </summary>
        /// <param name="dataGridView1"></param>
        public static void doMoveUp(DataGridView dataGridView1)
        {
            // Does nothing unless the grid has rows and a whole row is selected; SelectedRows
            // stays empty when only single cells are selected.
            if (dataGridView1.RowCount > 0)
            {
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    // The row of the first selected cell is where the move starts.
                    int i = dataGridView1.SelectedCells[0].OwningRow.Index;//当前数据行
                    try
                    {
                        #region 第一个与末尾的列的位置交换
                        //得到第一列的DisplayIndex
                        //在当前示图中传回第一列
                        DataGridViewColumnCollection columns = dataGridView1.Columns;
                        DataGridViewColumn firstColumn = columns.GetFirstColumn(DataGridViewElementStates.Visible);
                        DataGridViewColumn lastColumn = columns.GetLastColumn(DataGridViewElementStates.Visible,
                       DataGridViewElementStates.None);

                        //交换第一与最后一列的位置
                        int displayIndex = firstColumn.DisplayIndex;
                        firstColumn.DisplayIndex = lastColumn.DisplayIndex;
                        // Example: first visible column at display index 0, last at 4; afterwards
                        // the first sits at 4, the last at 0, and displayIndex still holds 0.
                        lastColumn.DisplayIndex = displayIndex;
                        // The saved display index is used here as the cell's column index. On the
                        // top row, i - 1 is -1 and Rows throws, which the empty catch absorbs.
                        dataGridView1.CurrentCell = dataGridView1.Rows[i - 1].Cells[displayIndex];
                        #endregion
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// 后移一列
        /// </summary>
        /// <param name="dataGridView1"></param>
        public static void doMoveDown(DataGridView dataGridView1)
        {
            if (dataGridView1.RowCount > 0)
            {
                if (dataGridView1.SelectedRows.Count > 0)
                {
                    int i = dataGridView1.SelectedCells[0].OwningRow.Index;//当前数据行
                    try
                    {
                        #region 第一个与末尾的列的位置交换
                        //得到第一列的DisplayIndex
                        //在当前示图中传回第一列
                        DataGridViewColumnCollection columns = dataGridView1.Columns;
                        DataGridViewColumn firstColumn = columns.GetFirstColumn(DataGridViewElementStates.Visible);
                        DataGridViewColumn lastColumn = columns.GetLastColumn(DataGridViewElementStates.Visible,
                       DataGridViewElementStates.None);

                        //交换第一与最后一列的位置
                        int displayIndex = firstColumn.DisplayIndex;
                        firstColumn.DisplayIndex = lastColumn.DisplayIndex;
                        lastColumn.DisplayIndex = displayIndex;

                        // On the last row, i + 1 is past the end; the exception is caught, so only
                        // the column swap takes effect.
                        dataGridView1.CurrentCell = dataGridView1.Rows[i + 1].Cells[displayIndex];
                        #endregion
                    }
                    catch 
                    {
                    }
                }
            }
        }
    }

    
}
