/*
 * Edits the session's elements in a tabbed dialog, with one collection editor per element kind,
 * each fed a list sorted by the given property paths. On load it selects the page and row that
 * hold the start element, first mapping child elements such as devices, inputs or persons to the
 * root element that owns them. OK asks for confirmation, checks every pending, not-deleted element
 * that reports errors, and commits the session. The first critical error selects its element and
 * shows the message. Closing with pending saves or deletes asks whether to discard them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.Resources;
using RalleLor.GuardTracker.Common.Utils;

using DevExpress.Xpo.DB.Exceptions;

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;


namespace RalleLor.GuardTracker.Common.DataEditor
{
    public partial class DataEditorForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// All editors share this session, so edits made on every page pile up here and are
        /// committed together by the OK button.
        /// </summary>
        private readonly IElementSession session;
        private readonly IElement startElement;

        public DataEditorForm()
        {
            InitializeComponent();
        }

        public DataEditorForm(IElementSession session, IElement startElement)
            : this()
        {
            Icon = Icons.DataEditor;
            this.session = session;
            this.startElement = startElement;

            // Pages that get no editor here, such as the desktops page that the designer hides,
            // must stay invisible, because the page lookup reads the editor as the first control
            // of each visible page.
            CreateCollectionEditorControl<IVehicle>(xtraTabPageVehicles, "Number");
            CreateCollectionEditorControl<IBuilding>(xtraTabPageBuildings, "Number");
            CreateCollectionEditorControl<ISensor>(xtraTabPageSensors, "Name");
            CreateCollectionEditorControl<ISquad>(xtraTabPageSquads, "Name");
            CreateCollectionEditorControl<IGroup>(xtraTabPageGroups, "Name");
            
            // In a client session the four pages below get no editor and are hidden instead.
            if (!session.IsClientSession)
            {
                CreateCollectionEditorControl<IResponsible>(xtraTabPageResponsibles, "Person.Surname", "Person.FirstName", "Person.MiddleName");        
                CreateCollectionEditorControl<IUser>(xtraTabPageUsers, "Login");
                CreateCollectionEditorControl<IModem>(xtraTabPageModems, "PortName", "Name");
                CreateCollectionEditorControl<IModbusNet>(xtraTabPageModbusNets, "PortName", "Name");
            }
            else
            {
                xtraTabPageResponsibles.PageVisible = false;
                xtraTabPageUsers.PageVisible = false;
                xtraTabPageModems.PageVisible = false;
                xtraTabPageModbusNets.PageVisible = false;
            }

            // The squads caption comes from the localizer and replaces the resource text.
            xtraTabPageSquads.Text = GTLocalizer.GetString(GTStringId.Caption_Squads);
        }

        private void DataEditorForm_Load(object sender, EventArgs e)
        {
            // The match is by Id rather than by reference, so an object with the same Id as the
            // start element but held as another instance in the list is still found.
            ShowElement(startElement, true);
        }

        private void CreateCollectionEditorControl<T>(XtraTabPage tabPage, params string[] sortPropertyNames)
            where T : IElement
        {
            CollectionEditorControl collectionEditorControl = new CollectionEditorControl(session, typeof(T), null);
            collectionEditorControl.Dock = DockStyle.Fill;
            // The list is read within the session's transaction and sorted ascending by each path
            // in turn; for example, responsibles sort by surname, then first name, then middle
            // name.
            collectionEditorControl.DataSource = session.GetElementListInTransactionSortedAsc<T>(sortPropertyNames);
            tabPage.Controls.Add(collectionEditorControl);
        }

        private CollectionEditorControl GetEditorControl(XtraTabPage tabPage)
        {
            // This assumes the editor is the page's only or first control; pages without one have
            // nothing at index 0.
            return ((CollectionEditorControl)tabPage.Controls[0]);
        }

        /// <summary>
        /// A null element, an element with no root, or a root with no matching page returns
        /// silently. If the root is not in the list, the page is still selected but the current row
        /// is left as it was.
        /// </summary>
        private void ShowElement(IElement startElement, bool searchById)
        {
            if (startElement == null)
                return;

            IElement rootElement = GetRootElement(startElement);

            if (rootElement == null)
                return;

            XtraTabPage tabPage = GetTabPageByElementType(rootElement);

            if (tabPage == null)
                return;

            CollectionEditorControl editorControl = GetEditorControl(tabPage);

            // Load passes true so the match is by Id; validation passes false and matches the very
            // object taken from the session's objects to save.
            IElement elementToShow = ((IEnumerable) editorControl.DataSource).Cast <IElement>().FirstOrDefault(item => (searchById ? rootElement.Id == item.Id : rootElement == item));

            if (elementToShow != null)
                editorControl.Current = elementToShow;

            xtraTabControl.SelectedTabPage = tabPage;
        }

        private XtraTabPage GetTabPageByElementType(IElement element)
        {
            // Pages are checked in tab order and the first visible one whose editor type accepts
            // the element's type wins.
            foreach (XtraTabPage tabPage in xtraTabControl.TabPages)
            {
                if (!tabPage.PageVisible)
                    continue;
                CollectionEditorControl editorControl = GetEditorControl(tabPage);

                if (editorControl.ObjectType.IsAssignableFrom(element.GetType()))
                    return tabPage;
            }
            return null;
        }

        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            ICollection objectsToSave = session.GetObjectsToSave();
            if (objectsToSave.Count == 0 && session.GetObjectsToDelete().Count == 0)
            {
                // With nothing to save or delete, the form closes with DialogResult None, and the
                // closing handler finds nothing pending and does not prompt.
                DialogResult = DialogResult.None;
                Close();
            }
            else
            {
                // Declining leaves the form open with all changes still pending.
                if (!MsgHelper.YesNo(this, GTLocalizer.GetString(GTStringId.Question_CommitChanges)))
                    return;

                IEnumerable<IElement> elementsToValidate = GetElementsToValidate(objectsToSave);
                if (!ValidateData(elementsToValidate))
                    return;

                try
                {
                    session.CommitChanges();
                }
                catch (LockingException ex)
                {
                    // A locking conflict is shown and the form stays open with changes pending;
                    // other exceptions are not caught here.
                    MsgHelper.Error(this, ex.Message);
                    return;
                }
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Only IElement items whose type implements IDXDataErrorInfo and that are not marked
        /// deleted are checked, so deleted elements cannot block the commit.
        /// </summary>
        private IEnumerable<IElement> GetElementsToValidate(ICollection objectsToSave)
        {
            return objectsToSave.OfType<IElement>().Where(element => ((typeof(IDXDataErrorInfo).IsAssignableFrom(element.GetType()))
                                                                      && (!session.IsObjectMarkedDeleted(element))));
        }

        /// <summary>
        /// The checks run in order and the first match wins. Units and the other top-level kinds
        /// map to themselves; devices map to their unit; inputs, outputs and partitions map to
        /// their device's unit; persons map to their owner; anything else gives null.
        /// </summary>
        private static IElement GetRootElement(IElement element)
        {
            Type elementType = element.GetType();

            if (typeof(IUnit).IsAssignableFrom(elementType))
                return element;
            if (typeof(IDevice).IsAssignableFrom(elementType))
                return ((IDevice)element).Unit;
            if (typeof(IInput).IsAssignableFrom(elementType))
                return ((IInput)element).Device.Unit;
            if (typeof(IOutput).IsAssignableFrom(elementType))
                return ((IOutput)element).Device.Unit;
            if (typeof(IPartition).IsAssignableFrom(elementType))
                return ((IPartition)element).Device.Unit;
            if (typeof(ISensor).IsAssignableFrom(elementType))
                return element;
            if (typeof(ISquad).IsAssignableFrom(elementType))
                return element;
            if (typeof(IGroup).IsAssignableFrom(elementType))
                return element;
            if (typeof(IResponsible).IsAssignableFrom(elementType))
                return element;
            if (typeof(IUser).IsAssignableFrom(elementType))
                return element;
            if (typeof(IModem).IsAssignableFrom(elementType))
                return element;
            if (typeof(IModbusNet).IsAssignableFrom(elementType))
                return element;
            if (typeof(IPerson).IsAssignableFrom(elementType))
                return ((IPerson)element).Owner;
            return null;
        }

        private bool ValidateData(IEnumerable collection)
        {
            object errorObject;
            string errorText;
            bool ret = ValidateData(collection, out errorObject, out errorText);

            if (!ret)
            {
                // Selects the failing element before the message box opens, so the user sees which
                // record is wrong.
                ShowElement(errorObject as IElement, false);
                MsgHelper.Error(this, errorText);
            }
            return ret;
        }

        /// <summary>
        /// Stops at the first item whose error type is Critical and ignores other error types. An
        /// empty collection returns true with empty text and a null object.
        /// </summary>
        private static bool ValidateData(IEnumerable collection, out object errorObject, out string errorText)
        {
            errorObject = null;
            errorText = string.Empty;
            foreach (object item in collection)
            {
                IDXDataErrorInfo element = item as IDXDataErrorInfo;
                if (element == null)
                    continue;
                ErrorInfo errorInfo = new ErrorInfo();
                element.GetError(errorInfo);
                if (errorInfo.ErrorType == ErrorType.Critical)
                {
                    errorText = errorInfo.ErrorText;
                    errorObject = item;
                    return false;
                }
            }
            return true;
        }

        private void DataEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only when another handler has not already cancelled the close;
            // answering No cancels the close.
            if ((session.GetObjectsToSave().Count != 0) || (session.GetObjectsToDelete().Count != 0))
                if (!e.Cancel)
                    e.Cancel = !MsgHelper.YesNo(this, GTLocalizer.GetString(GTStringId.Question_DiscardChangesAndCloseDataEditor));
        }

        private void xtraTabControl_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
            // The page being switched to refreshes its editor's properties before it is shown.
            CollectionEditorControl editorControl = GetEditorControl(e.Page);
            editorControl.RefreshProperties();
        }
    }
}
