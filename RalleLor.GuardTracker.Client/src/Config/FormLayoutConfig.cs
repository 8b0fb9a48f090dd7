/*
 * Remembers a WinForms window's state and its normal-state bounds, and puts them back when a form
 * is attached. Hook first detaches from any earlier form, then applies the saved layout to the new
 * one, then subscribes to its size, move and closing events. Those events copy the form's current
 * layout back into the serialized properties. When the form closes, the config detaches itself and
 * no longer holds the form.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;

using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class FormLayoutConfig : ConfigBase
    {
        #region Constants and Fields

        /// <summary>
        /// Not a data member, so it is never saved. Null means no form is attached.
        /// </summary>
        Form form;

        #endregion

        #region Constructors

        public FormLayoutConfig() { }

        #endregion

        #region Properties

        [DataMember]
        public FormWindowState WindowState { get; set; }

        [DataMember]
        public Rectangle Bounds { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Unsubscribing first stops the old form from writing into this config. Restoring before
        /// subscribing keeps the SizeChanged and Move events raised by setting WindowState and
        /// Bounds from calling FlushLayout. Otherwise those events could overwrite the saved values
        /// partway through the restore.
        /// </summary>
        public void Hook(Form form)
        {
            UnsubscribeEvents();
            this.form = form;
            RestoreLayout();
            SubscribeEvents();
        }

        /// <summary>
        /// Passing null unsubscribes and clears the form. RestoreLayout and SubscribeEvents both
        /// return early on null.
        /// </summary>
        public void Reset()
        {
            Hook(null);
        }

        #endregion

        protected override void SetDefaultValues() { }

        #region Private Methods

        private void OnFormSizeChanged(object sender, EventArgs e) { FlushLayout(); }

        private void OnFormMove(object sender, EventArgs e) { FlushLayout(); }

        private void OnFormClosing(object sender, FormClosingEventArgs e) { FlushLayout(); }

        /// <summary>
        /// Detaches after close so the config stops referencing the disposed form.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e) { Reset(); }

        void SubscribeEvents()
        {
            if (form == null)
                return;

            form.FormClosing += OnFormClosing;
            form.FormClosed += OnFormClosed;
            form.SizeChanged += OnFormSizeChanged;
            form.Move += OnFormMove;
        }

        void UnsubscribeEvents()
        {
            if (form == null)
                return;

            form.FormClosing -= OnFormClosing;
            form.FormClosed -= OnFormClosed;
            form.SizeChanged -= OnFormSizeChanged;
            form.Move -= OnFormMove;
        }

        void FlushLayout()
        {
            if (form == null)
                return;

            // Bounds are taken only in Normal state, so a maximized size never replaces the
            // restore rectangle. Minimized is never recorded. For example, maximize, then
            // minimize, then close: WindowState stays Maximized.
            if (form.WindowState == FormWindowState.Normal)
                Bounds = form.Bounds;
            if (form.WindowState != FormWindowState.Minimized)
                WindowState = form.WindowState;
        }

        void RestoreLayout()
        {
            if (form == null)
                return;

            form.WindowState = WindowState;

            // An empty rectangle, meaning nothing saved yet, leaves placement to the form's own
            // StartPosition. Otherwise Manual is set so the form uses the stored bounds.
            if (!Bounds.IsEmpty)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = Bounds;
            }
        }

        #endregion
    }
}
