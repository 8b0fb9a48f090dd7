/*
 * Lets the user split items between two multi-select list boxes that the caller fills through
 * LeftItems and RightItems before showing the dialog and reads back after it. Move takes either
 * the selected or all items out of one list, appends them to the other and sorts that target with
 * the comparer given to the constructor. An optional itemText function sets the text each item
 * shows. OK and Cancel only set DialogResult; the caller decides what to do with the two lists.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
    /// <summary>
    /// Two lists side by side: items move between the left (not assigned) and the right (assigned)
    /// one with the buttons between them or by a double click.
    /// </summary>
    public class ListToListEditorForm : XtraForm
    {
        /// <summary>
        /// Passed to Array.Sort for both lists, in SortAll and after every move.
        /// </summary>
        private readonly IComparer comparer;
        /// <summary>
        /// MultiExtended lets Shift and Ctrl select several items so one click of a move button
        /// moves them all.
        /// </summary>
        private readonly ListBox leftList = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly ListBox rightList = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly Label leftLabel = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label rightLabel = new Label { Dock = DockStyle.Top, AutoSize = true };

        /// <summary>
        /// Without itemText each item shows the list box's default text for it, its ToString.
        /// </summary>
        public ListToListEditorForm(IComparer comparer)
            : this(comparer, null)
        {
        }

        public ListToListEditorForm(IComparer comparer, Func<object, string> itemText)
        {
            this.comparer = comparer;
            if (itemText != null)
            {
                // Format changes only the shown text; the lists still hold the caller's objects,
                // which Move and Sort work on.
                leftList.Format += (sender, e) => e.Value = itemText(e.ListItem);
                rightList.Format += (sender, e) => e.Value = itemText(e.ListItem);
                // The Format event is raised only while FormattingEnabled is true.
                leftList.FormattingEnabled = rightList.FormattingEnabled = true;
            }

            var moveButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            // The single-arrow buttons move the selection, the double-arrow buttons move every
            // item of the source list.
            moveButtons.Controls.Add(CreateButton(">", () => Move(leftList, rightList, false)));
            moveButtons.Controls.Add(CreateButton(">>", () => Move(leftList, rightList, true)));
            moveButtons.Controls.Add(CreateButton("<", () => Move(rightList, leftList, false)));
            moveButtons.Controls.Add(CreateButton("<<", () => Move(rightList, leftList, true)));
            leftList.DoubleClick += (sender, e) => Move(leftList, rightList, false);
            rightList.DoubleClick += (sender, e) => Move(rightList, leftList, false);

            // The two list columns share the width equally; the middle column is a fixed 60
            // pixels, enough for the 48-pixel buttons.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            layout.Controls.Add(CreatePanel(leftList, leftLabel), 0, 0);
            layout.Controls.Add(moveButtons, 1, 0);
            layout.Controls.Add(CreatePanel(rightList, rightLabel), 2, 0);

            var okButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_OK), DialogResult = DialogResult.OK };
            var cancelButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_Cancel), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            Controls.Add(layout);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(600, 420);
        }

        /// <summary>
        /// The captions are write-only and show above their lists.
        /// </summary>
        public string LeftCaption
        {
            set => leftLabel.Text = value;
        }

        public string RightCaption
        {
            set => rightLabel.Text = value;
        }

        /// <summary>
        /// These are the live item collections: items added here are not sorted until SortAll is
        /// called.
        /// </summary>
        public IList LeftItems => leftList.Items;

        public IList RightItems => rightList.Items;

        /// <summary>
        /// Meant to be called once both lists are filled, before the dialog is shown.
        /// </summary>
        public void SortAll()
        {
            Sort(leftList);
            Sort(rightList);
        }

        public void SelectLeftFirst()
        {
            if (leftList.Items.Count > 0)
                leftList.SelectedIndex = 0;
        }

        private void Sort(ListBox list)
        {
            // Copied to an array first because the collection is cleared before the sorted items
            // go back.
            var items = list.Items.Cast<object>().ToArray();
            Array.Sort(items, comparer);
            list.Items.Clear();
            list.Items.AddRange(items);
        }

        private void Move(ListBox from, ListBox to, bool all)
        {
            // A snapshot is taken because removing items changes Items and SelectedItems while the
            // loop runs. With 2 of 5 left items selected, the left keeps 3 and the right gains 2,
            // then the right is sorted; the source keeps its order.
            var items = (all ? from.Items.Cast<object>() : from.SelectedItems.Cast<object>()).ToArray();
            foreach (var item in items)
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
            Sort(to);
        }

        private static Control CreatePanel(ListBox list, Label label)
        {
            var panel = new Panel { Dock = DockStyle.Fill };
            panel.Controls.Add(list);
            // The label is added after the list, so its Top dock is laid out first and the list
            // fills what remains.
            panel.Controls.Add(label);
            return panel;
        }

        private static SimpleButton CreateButton(string text, Action onClick)
        {
            var button = new SimpleButton { Text = text, Width = 48 };
            button.Click += (sender, e) => onClick();
            return button;
        }
    }
}
