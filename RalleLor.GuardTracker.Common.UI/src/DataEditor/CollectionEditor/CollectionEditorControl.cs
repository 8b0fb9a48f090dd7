using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor
{
    /// <summary>
    /// A list of the session's elements of one type beside a property grid of the current one,
    /// with buttons to add and delete elements.
    /// </summary>
    public class CollectionEditorControl : XtraUserControl
    {
        private readonly IElementSession session;
        private readonly Type objectType;
        private readonly Action<IElement> initNewElement;
        private readonly ListBox listBox = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

        public CollectionEditorControl(IElementSession session, Type objectType, Action<IElement> initNewElement)
        {
            this.session = session;
            this.objectType = objectType;
            this.initNewElement = initNewElement;

            var addButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_Add), AutoSize = true };
            var deleteButton = new SimpleButton { Text = GTLocalizer.GetString(GTStringId.Caption_Delete), AutoSize = true };
            addButton.Click += (sender, e) => AddElement();
            deleteButton.Click += (sender, e) => DeleteCurrent();
            buttonPanel.Controls.Add(addButton);
            buttonPanel.Controls.Add(deleteButton);

            var listPanel = new Panel { Dock = DockStyle.Left, Width = 240 };
            listPanel.Controls.Add(listBox);
            listPanel.Controls.Add(buttonPanel);
            Controls.Add(propertyGrid);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(listPanel);

            listBox.SelectedIndexChanged += (sender, e) => propertyGrid.SelectedObject = listBox.SelectedItem;
            // Mono's list box scrolls its selection into view even while it has no height yet, past
            // its last item, and then fails to paint: back to the top once it has its size.
            listBox.SizeChanged += (sender, e) =>
            {
                if (listBox.Items.Count > 0 && listBox.TopIndex >= listBox.Items.Count)
                    listBox.TopIndex = 0;
            };
            propertyGrid.PropertyValueChanged += (sender, e) =>
            {
                RefreshList();
                if (e.ChangedItem.PropertyDescriptor?.Attributes[typeof(RefreshPropertiesAttribute)] is RefreshPropertiesAttribute refresh && refresh.RefreshProperties == System.ComponentModel.RefreshProperties.All)
                    RefreshRows(e.ChangedItem);
            };
        }

        public Type ObjectType => objectType;

        public bool EnableModifications
        {
            get => buttonPanel.Visible;
            set => buttonPanel.Visible = value;
        }

        /// <summary>
        /// The edited list, an IElementList of ObjectType.
        /// </summary>
        public object DataSource
        {
            get => listBox.DataSource;
            set => listBox.DataSource = value;
        }

        public IElement Current
        {
            get => (IElement)listBox.SelectedItem;
            set => listBox.SelectedItem = value;
        }

        public void RefreshProperties()
        {
            propertyGrid.Refresh();
        }

        private IList List => (IList)listBox.DataSource;

        private void AddElement()
        {
            var element = session.CreateElement(objectType);
            initNewElement?.Invoke(element);
            if (!List.Contains(element))
                List.Add(element);
            RefreshList();
            Current = element;
        }

        private void DeleteCurrent()
        {
            var element = Current;
            if (element == null)
                return;
            element.Delete();
            if (List.Contains(element))
                List.Remove(element);
            RefreshList();
            // The list box raises no selection change when its last item goes.
            propertyGrid.SelectedObject = listBox.SelectedItem;
        }

        /// <summary>
        /// Reads the rows again, as a property marked RefreshProperties.All asks: Mono's grid does so only for
        /// its object given again, and then shows its rows folded, so the open rows and the changed one are
        /// opened and selected again.
        /// </summary>
        private void RefreshRows(GridItem changed)
        {
            var open = Rows(changed).Where(row => row.Expanded).Select(PathOf).ToList();
            string changedPath = PathOf(changed);
            propertyGrid.Refresh();
            foreach (var row in Rows(propertyGrid.SelectedGridItem))
            {
                if (open.Contains(PathOf(row)))
                    row.Expanded = true;
                if (PathOf(row) == changedPath)
                    propertyGrid.SelectedGridItem = row;
            }
        }

        private static string PathOf(GridItem row) => row == null ? string.Empty : PathOf(row.Parent) + "/" + row.Label;

        /// <summary>
        /// The grid's rows down through the open ones, each before its children (read as it goes, so a
        /// row opened meanwhile is walked into).
        /// </summary>
        private static IEnumerable<GridItem> Rows(GridItem row)
        {
            while (row?.Parent != null)
                row = row.Parent;
            return row == null ? Enumerable.Empty<GridItem>() : Tree(row);
        }

        private static IEnumerable<GridItem> Tree(GridItem row)
        {
            yield return row;
            if (row.Expanded)
                foreach (GridItem child in row.GridItems)
                    foreach (var item in Tree(child))
                        yield return item;
        }

        private void RefreshList()
        {
            var current = listBox.SelectedItem;
            ((CurrencyManager)BindingContext[listBox.DataSource]).Refresh();
            if (current != null && List.Contains(current))
                listBox.SelectedItem = current;
        }
    }
}
