/*
 * Formats dates, doubles, colors and rectangles as text, and parses colors and rectangles back.
 * Colors and rectangles are written as four comma-separated numbers in the order their parsing
 * regexes read them. Known colors are written by name so that Color.FromName can restore them.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using System;
  using System.Drawing;
  using System.Globalization;
  using System.Text.RegularExpressions;

  using RalleLor.GuardTracker.Common.Utils;

  public static class PlatformTypeExtensions {
    #region Variables
    #endregion

    #region Constructors
    #endregion

    #region Properties
    #endregion

    #region Methods
    /// <summary>
    /// Whether a time counts as valid is decided by MiscUtils.IsDateTimeValid. An invalid time
    /// gives an empty string, otherwise the current culture's short date plus long time.
    /// </summary>
    public static string ConvertToString(this DateTime time) {
      return MiscUtils.IsDateTimeValid(time) ?
        time.ToShortDateString() + " " + time.ToLongTimeString() :
        string.Empty;
    }

    /// <summary>
    /// The precision becomes a fixed-point format string. For example, 3.14159 with precision 2
    /// gives "f2" and the text "3.14", with the current culture's decimal separator.
    /// </summary>
    public static string ConvertToString(this double number, int precision) {
      string s = "f" + precision.ToString();
      return number.ToString(s, NumberFormatInfo.CurrentInfo);
    }

    /// <summary>
    /// The default precision is two decimal places.
    /// </summary>
    public static string ConvertToString(this double number) {
      return number.ConvertToString(2);
    }

    public static string ConvertToString(this double? number, int precision) {
      return number != null ? number.Value.ConvertToString(precision) : string.Empty;
    }

    public static string ConvertToString(this double? number) {
      return number != null ? number.Value.ConvertToString() : string.Empty;
    }

    /// <summary>
    /// An empty color gives an empty string and a known color gives its name. Any other color is
    /// written as R,G,B,A, so Color.FromArgb(128, 10, 20, 30) becomes "10,20,30,128", which
    /// ConvertToColor reads back.
    /// </summary>
    public static string ConvertToString(this Color color) {
      if(color.IsEmpty) return string.Empty;

      if(color.IsKnownColor) return color.Name;

      return string.Format("{0},{1},{2},{3}", color.R, color.G, color.B, color.A);
    }

    /// <summary>
    /// Empty input gives Color.Empty, which matches what ConvertToString writes for an empty color.
    /// </summary>
    public static Color ConvertToColor(this string value) {
      if(string.IsNullOrEmpty(value)) return Color.Empty;

      // Пробуем распарсить как значение R,G,B,A.
      var regEx = new Regex(@"(?<R>\d{1,3}),\s*(?<G>\d{1,3}),\s*(?<B>\d{1,3}),\s*(?<A>\d{1,3})");
      var match = regEx.Match(value);

      // The regex takes one to three digits per part, so a value like "300,0,0,255" matches.
      // Color.FromArgb then throws ArgumentException because 300 is above 255.
      if(match.Success) {
        var r = int.Parse(match.Result("${R}"), NumberStyles.Integer);
        var g = int.Parse(match.Result("${G}"), NumberStyles.Integer);
        var b = int.Parse(match.Result("${B}"), NumberStyles.Integer);
        var a = int.Parse(match.Result("${A}"), NumberStyles.Integer);

        // The text order is R,G,B,A, but FromArgb takes alpha first, so the arguments are
        // reordered here.
        return Color.FromArgb(a, r, g, b);
      }

      // Если уж нет, то пробуем перевести, считая, что значение - это имя цвета.
      return Color.FromName(value);
    }

    /// <summary>
    /// An empty rectangle gives an empty string, which ConvertToRectangle turns back into
    /// Rectangle.Empty.
    /// </summary>
    public static string ConvertToString(this Rectangle rect) {
      if(rect.IsEmpty) return string.Empty;

      return string.Format("{0},{1},{2},{3}", rect.X, rect.Y, rect.Width, rect.Height);
    }

    public static Rectangle ConvertToRectangle(this string value) {
      if(string.IsNullOrEmpty(value)) return Rectangle.Empty;

      // X and Y may carry a leading minus sign, so a text like "-5,10,20,30" is
      // read as -5,10,20,30.
      var regEx = new Regex(@"(?<X>-?\d+),\s*(?<Y>-?\d+),\s*(?<W>\d+),\s*(?<H>\d+)");
      var match = regEx.Match(value);

      // The regex is not anchored, so the first match anywhere in the text is used. A digit run
      // too long for an int makes int.Parse throw OverflowException.
      if(match.Success) {
        var x = int.Parse(match.Result("${X}"), NumberStyles.Integer);
        var y = int.Parse(match.Result("${Y}"), NumberStyles.Integer);
        var w = int.Parse(match.Result("${W}"), NumberStyles.Integer);
        var h = int.Parse(match.Result("${H}"), NumberStyles.Integer);

        return new Rectangle(x, y, w, h);
      }

      // Text that does not match the pattern gives an empty rectangle instead of an error.
      return Rectangle.Empty;
    }
    #endregion
  }
}
