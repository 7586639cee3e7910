/*
 * Extension helpers for the WPF DataGrid. They find row and cell containers even when
 * virtualization has not created them yet, by scrolling the target into view and looking again.
 * They commit a row edit, deferred through the dispatcher, when a cell's TextBox loses focus or a
 * ComboBox changes its selection. They also add rows through the new-item placeholder, number row
 * headers, enable insert, delete and move commands, and restore focus after edits. Every check
 * leaves out the placeholder row that CanUserAddRows appends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using CommonT;

namespace GUIT
{
    public static class DataGridExtensions
    {
        #region New Item Placeholder

        /// <summary>
        /// The placeholder stands for the empty new row and is not a data item.
        /// </summary>
        public static bool IsValidItem(this object item)
        {
            return (item != CollectionView.NewItemPlaceholder);
        }

        #endregion

        #region Editing Checker

        public static bool IsEditingRow(this DataGrid dataGrid)
        {
            object currentItem = dataGrid.CurrentItem;

            return ((currentItem != null) && dataGrid.GetRow(currentItem).IsEditing);
        }

        public static bool IsEditingCell(this DataGrid dataGrid)
        {
            object currentItem = dataGrid.CurrentItem;

            return ((currentItem != null) && (dataGrid.CurrentColumn != null) && dataGrid.GetCell(currentItem).IsEditing);
        }

        #endregion

        #region Commit Checker

        /// <summary>
        /// Only events whose Source is the DataGrid itself are handled. The TextBox check runs
        /// first and the ComboBox check only when it fails.
        /// </summary>
        public static bool CommitEdit(this RoutedEventArgs e)
        {
            return (e.ToDataGrid() != null) && (e.CommitTextBoxEdit() || e.CommitComboBoxEdit());
        }

        public static bool CommitTextBoxEdit(this RoutedEventArgs e)
        {
            DataGrid dataGrid = e.ToDataGrid();
            // OriginalSource is the editing control inside the cell, while Source is the grid
            // where the handler is attached.
            TextBox textBox = (e.OriginalSource as TextBox);

            if ((dataGrid != null) &&
                (textBox != null) &&
                (e.RoutedEvent.Name == "LostFocus"))
            {
                dataGrid.CommitRowEdit();
                return true;
            }
            return false;
        }

        public static bool CommitComboBoxEdit(this RoutedEventArgs e)
        {
            DataGrid dataGrid = e.ToDataGrid();
            ComboBox comboBox = (e.OriginalSource as ComboBox);

            if ((dataGrid != null) &&
                (comboBox != null) &&
                (comboBox.IsLoaded) &&
                (e.RoutedEvent.Name == "SelectionChanged"))
            {
                dataGrid.CommitRowEdit();
                return true;
            }
            return false;
        }

        #endregion

        #region Helper

        public static IList SelectedValidItem(this DataGrid dataGrid)
        {
            // Copies the selection into an array, so later selection changes do not alter the
            // result.
            return dataGrid.SelectedItems.Cast<Object>().Where(item => item.IsValidItem()).ToArray();
        }

        #endregion

        #region Commit Editing Helper

        private static DataGrid ToDataGrid(this RoutedEventArgs e)
        {
            return (e.Source as DataGrid);
        }

        /// <summary>
        /// Deferred with BeginInvoke so the commit runs after the current focus or selection event
        /// has finished updating the cell's binding; the true argument also ends editing mode.
        /// </summary>
        private static void CommitRowEdit(this DataGrid dataGrid)
        {
            dataGrid.Dispatcher.BeginInvoke(new Action(() =>
            {
                dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            }));
        }

        #endregion

        #region Cell & Row Getter

        /// <summary>
        /// Returns null when no row container can be found. If the cell does not exist yet because
        /// of column virtualization, its column is scrolled into view and the lookup runs once
        /// more.
        /// </summary>
        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            Func<DataGridCell> getCell;
            DataGridRow row = dataGrid.GetRow(rowIndex);
            if (row != null)
            {
                getCell = (() =>
                {
                    DataGridCellsPresenter cellsPresenter = row.GetFirstChild<DataGridCellsPresenter>();
                    if (cellsPresenter == null) return null;

                    return (DataGridCell)cellsPresenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                });
                DataGridCell cell = getCell();
                if (cell == null)
                {
                    dataGrid.ScrollIntoView(row, dataGrid.Columns[columnIndex]);
                    cell = getCell();
                }
                return cell;
            }
            return null;
        }
        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex, DataGridColumn column)
        {
            return dataGrid.GetCell(rowIndex, dataGrid.Columns.IndexOf(column));
        }

        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex)
        {
            return dataGrid.GetCell(rowIndex, dataGrid.CurrentColumn);
        }

        public static DataGridCell GetCell(this DataGrid dataGrid, object item, DataGridColumn column)
        {
            return dataGrid.GetCell(dataGrid.Items.IndexOf(item), dataGrid.Columns.IndexOf(column));
        }

        public static DataGridCell GetCell(this DataGrid dataGrid, object item)
        {
            return dataGrid.GetCell(item, dataGrid.CurrentColumn);
        }

        /// <summary>
        /// Off-screen rows have no container under virtualization. ScrollIntoView followed by
        /// UpdateLayout creates one at once, so the second lookup can succeed.
        /// </summary>
        public static DataGridRow GetRow(this DataGrid dataGrid, int rowIndex)
        {
            Func<DataGridRow> getRow = new Func<DataGridRow>(() =>
            {
                return (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            });
            DataGridRow row = getRow();
            if (row == null)
            {
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                dataGrid.UpdateLayout();
                row = getRow();
            }
            return row;
        }

        public static DataGridRow GetRow(this DataGrid dataGrid, object item)
        {
            return dataGrid.GetRow(dataGrid.Items.IndexOf(item));
        }

        #endregion

        #region Add Row

        /// <summary>
        /// CanUserAddRows is switched on for a moment so the placeholder row exists. It is the last
        /// item, hence Items.Count - 1. Focusing a cell there and calling BeginEdit creates the new
        /// item, and the deferred commit adds it. The setting is put back through a second
        /// BeginInvoke queued after the commit, so the row is added before the placeholder goes
        /// away.
        /// </summary>
        public static void AddRow(this DataGrid dataGrid, int indexColumnEdit)
        {
            bool canUserAddRows = dataGrid.CanUserAddRows;
            if (canUserAddRows == false) dataGrid.CanUserAddRows = true;

            object newRow = CollectionView.NewItemPlaceholder;

            dataGrid.ScrollIntoView(newRow);
            dataGrid.SelectedItem = newRow;
            dataGrid.GetCell(dataGrid.Items.Count - 1, indexColumnEdit).Focus();
            dataGrid.BeginEdit();
            dataGrid.CommitRowEdit();

            if (canUserAddRows == false) dataGrid.Dispatcher.BeginInvoke(new Action(() => { dataGrid.CanUserAddRows = false; }));
        }

        #endregion

        #region Index -Range Span Header

        private static void AssignIndexToRowHeader(this DataGridRow row)
        {
            // Headers are one-based: the row at index 0 shows 1, and the placeholder row shows
            // "*".
            row.Header = (row.Item == CollectionView.NewItemPlaceholder) ? "*" : (object)(row.GetIndex() + 1);
        }

        /// <summary>
        /// LoadingRow numbers each new container. On unloading, every realized row is numbered
        /// again, because removing a row shifts the indexes of those after it.
        /// </summary>
        public static void AssignIndexToRowHeader(this DataGrid dataGrid)
        {
            dataGrid.LoadingRow += (sender, e) => { e.Row.AssignIndexToRowHeader(); };
            dataGrid.UnloadingRow += (sender, e) =>
            {
                DataGridRowsPresenter rowsPresenter = dataGrid.GetFirstChild<DataGridRowsPresenter>();
                int childCount = VisualTreeHelper.GetChildrenCount(rowsPresenter);
                for (int i = 0; i < childCount; ++i)
                {
                    DataGridRow row = (DataGridRow)VisualTreeHelper.GetChild(rowsPresenter, i);
                    row.AssignIndexToRowHeader();
                }
            };
        }

        #endregion

        #region Row Edit Checker

        public static bool CanInsert(this DataGrid dataGrid)
        {
            object currentItem = dataGrid.CurrentItem;

            return (currentItem.IsValidItem()) && (dataGrid.IsEditingCell() == false);
        }

        /// <summary>
        /// At least one real item must be selected and no cell may be in edit mode.
        /// </summary>
        public static bool CanDeleteSelectedItems(this DataGrid dataGrid)
        {
            IList selectedValidRows = dataGrid.SelectedValidItem();

            return ((selectedValidRows.Count > 0) && (dataGrid.IsEditingCell() == false));
        }

        /// <summary>
        /// The trailing placeholder is not counted. Example: 5 items plus the placeholder give
        /// rowsCount 5. Moving down is refused if rows[4] is selected, if all 5 are selected, or if
        /// the placeholder is selected; moving up is refused if rows[0] is selected.
        /// </summary>
        private static bool CanMoveSelectedItems(this DataGrid dataGrid, bool isUp)
        {
            ItemCollection rows = dataGrid.Items;
            IList selectedRows = dataGrid.SelectedItems;

            int rowsCount = rows.Count;
            if ((rowsCount > 0) && (rows[rowsCount - 1].IsValidItem() == false)) --rowsCount;
            int selectedCount = selectedRows.Count;
            if ((selectedCount > 0) && (selectedCount < rowsCount))
            {
                object firstOrLastRow = rows[isUp ? 0 : (rowsCount - 1)];
                foreach (object selectedRow in selectedRows)
                {
                    if ((selectedRow == firstOrLastRow) || (selectedRow.IsValidItem() == false)) return false;
                }
                return true;
            }
            return false;
        }
        public static bool CanMoveSelectedItemsUp(this DataGrid dataGrid)
        {
            return dataGrid.CanMoveSelectedItems(true);
        }

        public static bool CanMoveSelectedItemsDown(this DataGrid dataGrid)
        {
            return dataGrid.CanMoveSelectedItems(false);
        }

        #endregion

        #region Refocus Current Item

        /// <summary>
        /// Selecting the item first and then focusing its cell in the current column makes it both
        /// selected and current.
        /// </summary>
        public static void SelectedAndCurrentItem(this DataGrid dataGrid, object item)
        {
            dataGrid.SelectedItem = item;
            dataGrid.GetCell(item).Focus();
        }

        public static void SelectedAndCurrentIndex(this DataGrid dataGrid, int index)
        {
            dataGrid.SelectedIndex = index;
            dataGrid.GetCell(index).Focus();
        }

        public static void RefocusAfterInsert(this DataGrid dataGrid, object item)
        {
            dataGrid.SelectedAndCurrentItem(item);
        }

        /// <summary>
        /// After a removal SelectedIndex points at a neighbouring row. A current column is required
        /// because GetCell by index uses it.
        /// </summary>
        public static void RefocusAfterDelete(this DataGrid dataGrid)
        {
            int selectedIndex = dataGrid.SelectedIndex;
            if ((selectedIndex >= 0) && (dataGrid.CurrentColumn != null))
            {
                dataGrid.GetCell(selectedIndex).Focus();
            }
        }

        #endregion
    }
}
