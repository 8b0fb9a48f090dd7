/*
 * Defines the event contract of the map control: the kinds of mouse and keyboard action, the
 * callback interface, and one delegate per callback with the same parameters. The delegates for
 * MouseAction and KeyboardAction take result as out where the interface uses ref, while
 * RouteProgress and DrawCoordGrid keep ref in both.
 */
namespace GWXLib
{
    /// <summary>
    /// Mouse actions the map control reports through _IGWControlEvents.MouseAction.
    /// </summary>
    public enum tagGWX_MouseAction
    {
        MA_MOVE,
        MA_LBTNDOWN,
        MA_LBTNUP,
        MA_LBTNDBLCLK,
        MA_RBTNDOWN,
        MA_RBTNUP,
        MA_RBTNDBLCLK
    }

    /// <summary>
    /// Keyboard actions the map control reports through _IGWControlEvents.KeyboardAction.
    /// </summary>
    public enum GWX_KeyboardAction
    {
    }

    /// <summary>
    /// The event interface of the map control, implemented by _IGWControlEvents_SinkHelper.
    /// </summary>
    public interface _IGWControlEvents
    {
        /// <summary>
        /// result is passed by ref, so the callee can both read the value the caller set and
        /// replace it.
        /// </summary>
        void MouseAction(tagGWX_MouseAction action, int param1, int param2, int param3, ref int result);
        void SelfDraw(int param1, int param2, int param3, int param4, int param5);
        void Select(double param1, double param2, double param3, double param4);
        void KeyboardAction(GWX_KeyboardAction action, int param1, int param2, ref int result);
        void RouteProgress(int progress, ref int result);
        void DrawCoordGrid(ref int param1, ref int param2, ref int param3, ref int param4);
    }

    /// <summary>
    /// Same parameters as _IGWControlEvents.MouseAction except that result is out, so every handler
    /// must assign it before returning.
    /// </summary>
    public delegate void _IGWControlEvents_MouseActionEventHandler(tagGWX_MouseAction action, int param1, int param2, int param3, out int result);

    public delegate void _IGWControlEvents_SelfDrawEventHandler(int param1, int param2, int param3, int param4, int param5);

    public delegate void _IGWControlEvents_SelectEventHandler(double param1, double param2, double param3, double param4);

    /// <summary>
    /// As with MouseAction, result is out here, so the handler must always assign it.
    /// </summary>
    public delegate void _IGWControlEvents_KeyboardActionEventHandler(GWX_KeyboardAction action, int param1, int param2, out int result);

    /// <summary>
    /// Keeps ref like the interface method, so a handler may leave result unchanged.
    /// </summary>
    public delegate void _IGWControlEvents_RouteProgressEventHandler(int progress, ref int result);

    public delegate void _IGWControlEvents_DrawCoordGridEventHandler(ref int param1, ref int param2, ref int param3, ref int param4);
}
