/*
 * Holds the runtime on/off value of one output as an XPO object linked to an XPOutput, with
 * optimistic locking turned off for this class. Its Output setter mirrors XPOutput.State, so
 * assigning either side keeps the pair linked both ways.
 */
using System;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    [OptimisticLocking(false)]
    internal class XPOutputState : XPElement, IOutputState
    {
        public XPOutputState(Session session) : base(session) { }
        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // A new state starts with no value, neither on nor off.
            this.Active = null;
        }

        /// <summary>
        /// The state belongs to its output and is never copied from another object.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            throw new NotSupportedException();
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        private bool? active;
        public bool? Active
        {
            get { return active; }
            set { SetPropertyValue(nameof(Active), ref active, value); }
        }

        // relations
        private XPOutput output;
        public XPOutput Output
        {
            get { return output; }
            set
            {
                // Same guard as in XPOutput.State: the mirrored call from output.State = this
                // arrives with an equal value and stops here.
                if (value == output)
                    return;
                var oldOutput = output;
                output = value;
                // During loading only the field is set, leaving the partner object and change
                // notification untouched.
                if (IsLoading) return;
                if (oldOutput != null && oldOutput.State == this) oldOutput.State = null;
                if (output != null) output.State = this;
                OnChanged(nameof(Output));
            }
        }

        IOutput IOutputState.Output
        {
            get { return Output; }
            set { Output = (XPOutput)value; }
        }

        /// <summary>
        /// Reading or writing the number through IOutputState throws NotSupportedException.
        /// </summary>
        int IOutputState.OutputNumber
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        void IElement.Reload() => base.Reload();
        void IElement.Delete() => base.Delete();
    }
}
