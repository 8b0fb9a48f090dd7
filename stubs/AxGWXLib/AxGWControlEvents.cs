// Renderer stand-in for the event types of AxGWXLib.AxGWControl (SelfDraw and MouseAction) as the Ingit
// plug-in handles them.
using GWXLib;

namespace AxGWXLib
{
    public delegate void _IGWControlEvents_SelfDrawEventHandler(object sender, _IGWControlEvents_SelfDrawEvent e);

    public class _IGWControlEvents_SelfDrawEvent
    {
        // long: GetHdc under Mono on 64-bit gives handles above the int range
        public long hDC;

        public _IGWControlEvents_SelfDrawEvent(long hDC)
        {
            this.hDC = hDC;
        }
    }

    public delegate void _IGWControlEvents_MouseActionEventHandler(object sender, _IGWControlEvents_MouseActionEvent e);

    public class _IGWControlEvents_MouseActionEvent
    {
        public tagGWX_MouseAction action;
        public int x;
        public int y;

        public _IGWControlEvents_MouseActionEvent(tagGWX_MouseAction action, int x, int y)
        {
            this.action = action;
            this.x = x;
            this.y = y;
        }
    }
}
