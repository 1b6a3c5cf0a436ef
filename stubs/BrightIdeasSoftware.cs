// Stand-in for the ObjectListView library (BrightIdeasSoftware): a details ListView whose rows are
// model objects. Each column gets its cell text from AspectGetter (and AspectToStringConverter);
// cells of editable columns are edited in a TextBox laid over the cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    public delegate string AspectToStringConverterDelegate(object rowObject, object value);

    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public class OLVColumn : ColumnHeader
    {
        public AspectGetterDelegate AspectGetter { get; set; }
        public AspectToStringConverterDelegate AspectToStringConverter { get; set; }
        public bool IsEditable { get; set; }
        /// <summary>
        /// Only stored here, since this list shows no groups; ObjectListView groups rows by the
        /// first letter of the cell text when this is set.
        /// </summary>
        public bool UseInitialLetterForGroup { get; set; }

        // Cell text of this column for one model.
        internal string GetCellText(object model)
        {
            object value = AspectGetter == null ? null : AspectGetter(model);
            if (AspectToStringConverter != null)
            {
                return AspectToStringConverter(model, value) ?? "";
            }
            return value?.ToString() ?? "";
        }
    }

    public class OLVListSubItem : ListViewItem.ListViewSubItem
    {
    }

    public class FormatCellEventArgs : EventArgs
    {
        internal FormatCellEventArgs(OLVColumn column, OLVListSubItem subItem)
        {
            Column = column;
            SubItem = subItem;
        }

        public OLVColumn Column { get; }
        public OLVListSubItem SubItem { get; }
    }

    public class CellEditEventArgs : EventArgs
    {
        internal CellEditEventArgs(object rowObject, OLVColumn column, object newValue)
        {
            RowObject = rowObject;
            Column = column;
            NewValue = newValue;
        }

        public object RowObject { get; }
        public OLVColumn Column { get; }
        public object NewValue { get; set; }
        public bool Cancel { get; set; }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        /// <summary>
        /// Only None and SingleClick exist here; ObjectListView also offers modes such as
        /// DoubleClick and F2Only.
        /// </summary>
        public enum CellEditActivateMode
        {
            None,
            SingleClick
        }

        private int rowHeight = -1;
        private CellTextBox editor;
        private ListViewItem editItem;
        private int editColumn;

        public ObjectListView()
        {
            View = View.Details;
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public CellEditActivateMode CellEditActivation { get; set; } = CellEditActivateMode.None;
        /// <summary>
        /// Only stored here: the editor always spans the column's full width and the row's height.
        /// ObjectListView uses this flag to choose between covering the whole cell and covering
        /// only its text part.
        /// </summary>
        public bool CellEditUseWholeCell { get; set; }
        public bool UseCellFormatEvents { get; set; }
        /// <summary>
        /// Only stored and never drawn, unlike ObjectListView, which shows this text over an empty
        /// list.
        /// </summary>
        public string EmptyListMsg { get; set; }
        /// <summary>
        /// Only stored here, so every model given is shown; ObjectListView applies its model
        /// filters when this is set.
        /// </summary>
        public bool UseFiltering { get; set; }

        public event EventHandler<FormatCellEventArgs> FormatCell;
        public event CellEditEventHandler CellEditFinishing;

        // Rows are made this tall through a small image list of that height.
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = value;
                if (value > 0)
                {
                    SmallImageList = new ImageList { ImageSize = new Size(1, Math.Min(value, 256)) };
                }
            }
        }

        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null; }
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count > 0 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedItems.Clear();
                if (value < 0 || value >= Items.Count)
                {
                    return;
                }
                Items[value].Selected = true;
                Items[value].Focused = true;
                EnsureVisible(value);
            }
        }

        // The models in display order.
        public IList ObjectsList
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (ListViewItem item in Items)
                {
                    list.Add(item.Tag);
                }
                return list;
            }
        }

        public IList CheckedObjects
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (ListViewItem item in Items)
                {
                    if (item.Checked)
                    {
                        list.Add(item.Tag);
                    }
                }
                return list;
            }
            set
            {
                foreach (ListViewItem item in Items)
                {
                    item.Checked = value != null && value.Contains(item.Tag);
                }
            }
        }

        public Control CellEditor
        {
            get { return editor; }
        }

        public void SetObjects(IEnumerable objects)
        {
            BeginUpdate();
            ClearObjects();
            if (objects != null)
            {
                foreach (object model in objects)
                {
                    Items.Add(BuildItem(model));
                }
            }
            EndUpdate();
        }

        public void AddObjects(ICollection objects)
        {
            if (objects == null)
            {
                return;
            }
            BeginUpdate();
            foreach (object model in objects)
            {
                Items.Add(BuildItem(model));
            }
            EndUpdate();
        }

        public void ClearObjects()
        {
            CancelCellEdit();
            Items.Clear();
        }

        public void RemoveObject(object model)
        {
            ListViewItem item = FindItem(model);
            if (item != null)
            {
                if (item == editItem)
                {
                    CancelCellEdit();
                }
                Items.Remove(item);
            }
        }

        public void UpdateObject(object model)
        {
            ListViewItem item = FindItem(model);
            if (item != null)
            {
                FillItem(item);
            }
        }

        public void RefreshObjects(IList models)
        {
            if (models == null)
            {
                return;
            }
            foreach (object model in models)
            {
                UpdateObject(model);
            }
            Invalidate();
        }

        public object GetModelObject(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index].Tag : null;
        }

        // Opens a TextBox over the cell, holding the cell's text.
        public void StartCellEdit(ListViewItem item, int subItemIndex)
        {
            if (item == null || item.ListView != this || subItemIndex < 0 || subItemIndex >= Columns.Count)
            {
                return;
            }
            FinishCellEdit();
            EnsureVisible(item.Index);
            Rectangle row = item.GetBounds(ItemBoundsPortion.Entire);
            int left = row.Left;
            for (int i = 0; i < subItemIndex; i++)
            {
                left += Columns[i].Width;
            }
            editItem = item;
            editColumn = subItemIndex;
            editor = new CellTextBox();
            editor.AutoSize = false;
            editor.BorderStyle = BorderStyle.FixedSingle;
            editor.Font = Font;
            editor.Text = subItemIndex < item.SubItems.Count ? item.SubItems[subItemIndex].Text : "";
            editor.Bounds = new Rectangle(left, row.Top, Columns[subItemIndex].Width, row.Height);
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += Editor_Leave;
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            editor.SelectAll();
        }

        // Ends the edit: raises CellEditFinishing and, unless cancelled, refreshes the row.
        public void FinishCellEdit()
        {
            EndCellEdit(false);
        }

        // Drops the edit (Escape): CellEditFinishing is raised with Cancel already set.
        public void CancelCellEdit()
        {
            EndCellEdit(true);
        }

        private void EndCellEdit(bool cancel)
        {
            if (editor == null)
            {
                return;
            }
            ListViewItem item = editItem;
            string text = editor.Text;
            CloseEditor();
            if (item.ListView != this)
            {
                return;
            }
            // NewValue is always the raw editor text, and nothing is written to the model here, so
            // only a CellEditFinishing handler can store it. ObjectListView writes an uncancelled
            // value back through the column's aspect.
            CellEditEventArgs args = new CellEditEventArgs(item.Tag, Columns[editColumn] as OLVColumn, text) { Cancel = cancel };
            CellEditFinishing?.Invoke(this, args);
            if (!args.Cancel && item.ListView == this)
            {
                FillItem(item);
            }
        }

        private void CloseEditor()
        {
            CellTextBox box = editor;
            bool hadFocus = box.Focused;
            editor = null;
            editItem = null;
            box.KeyDown -= Editor_KeyDown;
            box.Leave -= Editor_Leave;
            Controls.Remove(box);
            box.Dispose();
            if (hadFocus)
            {
                Focus();
            }
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                FinishCellEdit();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                CancelCellEdit();
            }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            FinishCellEdit();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (CellEditActivation == CellEditActivateMode.SingleClick && e.Button == MouseButtons.Left)
            {
                EditCellAt(e.Location);
            }
        }

        // Starts editing the cell under the point when its column is editable. The edit opens
        // after the click has been handled, so the list's own focus handling cannot close it.
        private void EditCellAt(Point p)
        {
            ListViewItem item = GetItemAt(p.X, p.Y);
            if (item == null)
            {
                return;
            }
            int x = item.GetBounds(ItemBoundsPortion.Entire).Left;
            for (int i = 0; i < Columns.Count; i++)
            {
                int right = x + Columns[i].Width;
                if (p.X >= x && p.X < right)
                {
                    if (Columns[i] is OLVColumn column && column.IsEditable)
                    {
                        int index = i;
                        BeginInvoke((MethodInvoker)(() => StartCellEdit(item, index)));
                    }
                    return;
                }
                x = right;
            }
        }

        private ListViewItem FindItem(object model)
        {
            foreach (ListViewItem item in Items)
            {
                if (Equals(item.Tag, model))
                {
                    return item;
                }
            }
            return null;
        }

        private ListViewItem BuildItem(object model)
        {
            ListViewItem item = new ListViewItem(new ListViewItem.ListViewSubItem[] { new OLVListSubItem() }, -1);
            item.Tag = model;
            FillItem(item);
            return item;
        }

        // Sets the text of every cell from the model, then lets FormatCell adjust each cell.
        private void FillItem(ListViewItem item)
        {
            int count = Math.Max(1, Columns.Count);
            while (item.SubItems.Count > count)
            {
                item.SubItems.RemoveAt(item.SubItems.Count - 1);
            }
            while (item.SubItems.Count < count)
            {
                item.SubItems.Add(new OLVListSubItem());
            }
            item.UseItemStyleForSubItems = !UseCellFormatEvents;
            for (int i = 0; i < count; i++)
            {
                OLVListSubItem sub = (OLVListSubItem)item.SubItems[i];
                OLVColumn column = i < Columns.Count ? Columns[i] as OLVColumn : null;
                sub.Text = column == null ? "" : column.GetCellText(item.Tag);
                if (UseCellFormatEvents)
                {
                    sub.ForeColor = ForeColor;
                    FormatCell?.Invoke(this, new FormatCellEventArgs(column, sub));
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        // Lets Enter and Escape reach KeyDown even on forms with Accept/Cancel buttons.
        private class CellTextBox : TextBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                Keys key = keyData & Keys.KeyCode;
                return key == Keys.Enter || key == Keys.Escape || base.IsInputKey(keyData);
            }
        }
    }

    // Its designer turns VirtualMode on; this list keeps its items itself, so the flag is only kept.
    public class FastObjectListView : ObjectListView
    {
        public new bool VirtualMode { get; set; }
    }

    /// <summary>
    /// Shows its models as a flat list with no expand or collapse, unlike the library's
    /// TreeListView, which shows a tree of parents and children.
    /// </summary>
    public class TreeListView : ObjectListView
    {
        /// <summary>
        /// Only holds the flags and draws nothing, whereas the library's TreeRenderer draws the
        /// expand glyphs and tree lines.
        /// </summary>
        public class TreeRenderer
        {
            public bool IsShowGlyphs { get; set; }
            public bool IsShowLines { get; set; }
            public bool UseTriangles { get; set; }
        }
    }
}
