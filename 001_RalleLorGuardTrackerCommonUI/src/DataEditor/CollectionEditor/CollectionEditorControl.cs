using System;
using System.Collections;
using System.ComponentModel;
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
            propertyGrid.PropertyValueChanged += (sender, e) => RefreshList();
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

        private void RefreshList()
        {
            var current = listBox.SelectedItem;
            ((CurrencyManager)BindingContext[listBox.DataSource]).Refresh();
            if (current != null && List.Contains(current))
                listBox.SelectedItem = current;
        }
    }
}
