/*
 * Receives the control's COM events by implementing _IGWControlEvents, and hands each one to the
 * matching public delegate field. Each callback runs its delegate only when that field is set, so
 * an event with no handler does nothing. Ref and out parameters carry handler results back to the
 * caller that raised the event.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace GWXLib
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IGWControlEvents_SinkHelper : GWXLib._IGWControlEvents
    {
        /// <summary>
        /// The delegate fields are public and start as null, so whoever holds the sink attaches
        /// handlers by assigning these fields directly.
        /// </summary>
        public GWXLib._IGWControlEvents_MouseActionEventHandler m_MouseActionDelegate;
        public GWXLib._IGWControlEvents_SelfDrawEventHandler m_SelfDrawDelegate;
        public GWXLib._IGWControlEvents_SelectEventHandler m_SelectDelegate;
        public GWXLib._IGWControlEvents_KeyboardActionEventHandler m_KeyboardActionDelegate;
        public GWXLib._IGWControlEvents_RouteProgressEventHandler m_RouteProgressDelegate;
        public GWXLib._IGWControlEvents_DrawCoordGridEventHandler m_DrawCoordGridDelegate;
        /// <summary>
        /// Starts at zero and is not read anywhere in this class.
        /// </summary>
        public int m_dwCookie;
        public void MouseAction(GWXLib.tagGWX_MouseAction action, int param1, int param2, int param3, ref int result)
        {
            if (m_MouseActionDelegate != null)
            {
                // Because result is passed as out, the handler must assign it, which replaces the
                // caller's value. With no handler, result returns unchanged.
                m_MouseActionDelegate.Invoke(action, param1, param2, param3, out result);
                return;
            }
        }

        public void SelfDraw(int param1, int param2, int param3, int param4, int param5)
        {
            if (m_SelfDrawDelegate != null)
            {
                m_SelfDrawDelegate.Invoke(param1, param2, param3, param4, param5);
                return;
            }
        }

        public void Select(double param1, double param2, double param3, double param4)
        {
            if (m_SelectDelegate != null)
            {
                m_SelectDelegate.Invoke(param1, param2, param3, param4);
                return;
            }
        }

        public void KeyboardAction(GWX_KeyboardAction action, int param1, int param2, ref int result)
        {
            if (m_KeyboardActionDelegate != null)
            {
                // Uses the same out handling as MouseAction, so a set handler always overwrites
                // result.
                m_KeyboardActionDelegate.Invoke(action, param1, param2, out result);
                return;
            }
        }

        public void RouteProgress(int progress, ref int result)
        {
            if (m_RouteProgressDelegate != null)
            {
                // Passing result by ref lets the handler read the incoming value before it changes
                // it, or leave it as it is.
                m_RouteProgressDelegate.Invoke(progress, ref result);
                return;
            }
        }

        public void DrawCoordGrid(ref int param1, ref int param2, ref int param3, ref int param4)
        {
            if (m_DrawCoordGridDelegate != null)
            {
                // All four values go by ref, so any change the handler makes flows back to the
                // caller.
                m_DrawCoordGridDelegate.Invoke(ref param1, ref param2, ref param3, ref param4);
                return;
            }
        }

        /// <summary>
        /// Being internal, the constructor can only be called from within this assembly. Each sink
        /// starts with no handlers attached.
        /// </summary>
        internal _IGWControlEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_MouseActionDelegate = null;
            this.m_SelfDrawDelegate = null;
            this.m_SelectDelegate = null;
            this.m_KeyboardActionDelegate = null;
            this.m_RouteProgressDelegate = null;
            this.m_DrawCoordGridDelegate = null;
        }
    }
}
