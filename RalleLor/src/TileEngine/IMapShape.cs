/*
 * Contract for a disposable, drawable map layer that raises Changed and reports its size in
 * pixels.
 */
using System;
using System.Drawing;

namespace RalleLor.TileEngine
{
   public interface IMapShape : IDisposable
   {
      event EventHandler Changed;
      bool Draw(Graphics gr, Rectangle bounds, double scale);
      Size GetMapSizeInPixels();
   }
}
