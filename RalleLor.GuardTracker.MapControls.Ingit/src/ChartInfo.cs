/*
 * Reads a chart file's text header and turns it into a ChartInfo holding a description, a scale
 * and four bounds. GetChartInfo decodes the file as Windows-1251 and expects a fixed line layout:
 * two skipped lines, a Description line, two more skipped lines, a Scale line, then Left, Top,
 * Right and Bottom lines in that order. Any mismatch or exception along the way ends the parse.
 * The catch block swallows it, so the caller gets null instead of an error.
 */
using RalleLor.GuardTracker.Common.Utils;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace RalleLor.GuardTracker.MapControls.Ingit
{
    public class ChartInfo
    {
        private string description;
        private int scale;

        private double left;
        private double top;
        private double right;
        private double bottom;

        public string Description
        {
            get { return description; }
        }

        public int Scale
        {
            get { return scale; }
        }

        public double Left
        {
            get { return left; }
        }

        public double Top
        {
            get { return top; }
        }

        public double Right
        {
            get { return right; }
        }

        public double Bottom
        {
            get { return bottom; }
        }

        public ChartInfo(string description, int scale, double left, double top, double right, double bottom)
        {
            this.description = description;
            this.scale = scale;
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public static ChartInfo GetChartInfo(string fileName)
        {
            StreamReader reader = null;
            ChartInfo chartInfo = null;

            try
            {
                // Code page 1251 is the Windows Cyrillic encoding, so header text is decoded with
                // it whatever the system default is.
                reader = new StreamReader(fileName, Encoding.GetEncoding(1251));
                // The layout is positional, so the Description must sit on exactly the third line
                // of the file.
                for (int i = 0; i < 2; i++)
                    reader.ReadLine();

                Match match;

                // The pattern is not anchored and ".+" takes the rest of the line, so
                // "Description=Bay chart" yields "Bay chart". If the file ends early, ReadLine
                // gives null, Match throws, and the method returns null.
                match = new Regex(@"Description=(?<description>.+)").Match(reader.ReadLine());
                string description;
                if (match.Success)
                    description = match.Result("${description}");
                else
                    throw new ApplicationException();

                for (int i = 0; i < 2; i++)
                    reader.ReadLine();

                // For "Scale=25000" this yields 25000. A digit run too long for an int makes
                // int.Parse throw OverflowException, which also ends in a null result.
                match = new Regex(@"Scale=(?<scale>\d+)").Match(reader.ReadLine());
                int scale;
                if (match.Success)
                    scale = int.Parse(match.Result("${scale}"));
                else
                    throw new ApplicationException();

                double left;
                double top;
                double right;
                double bottom;

                // The four bounds are read from the next four lines in this order, and the first
                // one that fails aborts the whole header.
                if (!MiscUtils.ParseDouble("Left", reader.ReadLine(), out left))
                    throw new ApplicationException();
                if (!MiscUtils.ParseDouble("Top", reader.ReadLine(), out top))
                    throw new ApplicationException();
                if (!MiscUtils.ParseDouble("Right", reader.ReadLine(), out right))
                    throw new ApplicationException();
                if (!MiscUtils.ParseDouble("Bottom", reader.ReadLine(), out bottom))
                    throw new ApplicationException();

                // This is reached only when all six values were read, so a non-null result is
                // always fully populated.
                chartInfo = new ChartInfo(description, scale, left, top, right, bottom);
            }
            catch
            {
            }
            finally
            {
                // The reader is still null when the StreamReader constructor itself failed, for
                // example on a missing file. On every other path it is closed here.
                if (reader != null)
                    reader.Close();
            }

            // A null result covers every failure kind alike, so callers cannot tell an unreadable
            // file from a malformed header.
            return chartInfo;
        }
    }
}
