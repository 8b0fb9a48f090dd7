/*
 * Group is an editor element with a validated name, free-text comments and a set of units. Name
 * and Comments go through SetPropertyValue. ValidateName backs both the per-property check and the
 * whole-object check. EditorUnits wraps the server-side IGroup.Units array in an ElementList the
 * first time it is read. Its add and remove events keep each unit's EditorGroups pointing back at
 * this group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Represents editor's group.
    /// </summary>
    public class Group : ValidatedElement, IGroup, ICopyable
    {
        String name;
        String comments;
        ElementList<Unit, IUnit> editorUnitsWrapper;

        /// <summary>
        /// Units and UnitIds are implemented explicitly, so the class reaches them and other IGroup
        /// members through this cast view.
        /// </summary>
        IGroup AsIGroup
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Initializes an instance of the <see cref="Group" />. class.
        /// </summary>
        /// <param name="session">The management session.</param>
        public Group(ElementSession session)
            : base(session)
        {
        }

        /// <summary>
        /// Visits the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <returns>Group caption.</returns>
        public override String ToString()
        {
            // The caption is taken from the IGroup view of the group.
            return AsIGroup.GetCaption();
        }

        /// <summary>
        /// Fails with a critical error when Name is null or empty. On success it returns true and
        /// leaves info untouched.
        /// </summary>
        Boolean ValidateName(ErrorInfo info)
        {
            if(String.IsNullOrEmpty(Name))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidGroupName);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only "Name" has a rule here, so any other property name leaves info empty.
        /// </summary>
        protected override void GetPropertyErrorCore(String propertyName, ErrorInfo info)
        {
            switch(propertyName)
            {
                case "Name":
                    ValidateName(info);
                    break;
            }
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            // Each check returns early on failure, so info holds the first error found.
            if(!ValidateName(info))
                return;
        }

        #region IGroup Members

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        [LocalizedDisplayName("Sensor.Name")]
        [SortOrder(0)]
        public String Name
        {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }

        /// <summary>
        /// Gets or sets the group comments.
        /// </summary>
        [LocalizedDisplayName("Group.Comments")]
        [SortOrder(2)]
        public String Comments
        {
            get { return comments; }
            set { SetPropertyValue("Comments", ref comments, value); }
        }

        #endregion

        #region Synchronized properties

        /// <summary>
        /// Gets a wrapper for group units list property.
        /// </summary>
        [TypeConverter(typeof(CollectionConverter))]
        [LocalizedDisplayName("Group.Units")]
        [Editor(typeof(UnitsEditor), typeof(UITypeEditor))]
        [SortOrder(1)]
        public IElementList<IUnit> EditorUnits
        {
            get
            {
                // The wrapper is built once and cached. Assigning IGroup.Units after the first
                // read does not rebuild it.
                if(editorUnitsWrapper == null)
                {
                    // wrap collection
                    IEnumerable<Unit> units = AsIGroup.Units != null ? AsIGroup.Units.Cast<Unit>() : null;
                    // A null Units array gives the list a null source. Cast<Unit> is lazy, so an
                    // element that is not a Unit throws only when the sequence is enumerated.
                    editorUnitsWrapper = new ElementList<Unit, IUnit>(units, Session);

                    // handle wrapper events
                    editorUnitsWrapper.ElementAdded += (sender, args) => 
                                    args.Element.EditorGroups.Add(this);
                    // Removing a unit from the wrapper also removes this group from that unit's
                    // EditorGroups, mirroring the add handler above.
                    editorUnitsWrapper.ElementRemoved += (sender, args) => 
                                    args.Element.EditorGroups.Remove(this);
                }
                return editorUnitsWrapper;
            }
        }

        #endregion

        #region Server synchronized properties

        /// <summary>
        /// This array holds the units received for the group, and EditorUnits wraps it when first
        /// read.
        /// </summary>
        IUnit[] IGroup.Units
        {
            get;
            set;
        }

        ObjectId[] IGroup.UnitIds
        {
            get;
            set;
        }

        #endregion
    }
}
