/*
 * Writes small .trc files from built records into a temporary file and checks what
 * TrcFileReader.TryRead returns for them. Each test builds its file through the TrcFile helpers,
 * then reads it back and compares either the GeoPoints' fields or the result flag.
 */
using System;
using System.IO;
using NUnit.Framework;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Tests.Client
{
    /// <summary>
    /// The rules by which TrcFileReader takes the records of a .trc file: records with a wrong
    /// checksum, without a 2D/3D fix or with an unreadable time are skipped, the flags give the
    /// hemispheres, the speed is converted from knots; a cut file yields no points, a missing one fails.
    /// </summary>
    [TestFixture]
    public class TrcFileReaderTests
    {
        private string file;

        [SetUp]
        public void SetUp()
        {
            // A new GUID for each test keeps this test's file apart from other runs in the shared
            // temp folder.
            file = Path.Combine(Path.GetTempPath(), "gt-trc-" + Guid.NewGuid().ToString("N") + ".trc");
        }

        [TearDown]
        public void TearDown()
        {
            // File.Delete does not throw for a file that was never written, so this teardown also
            // works for tests that fail before writing.
            File.Delete(file);
        }

        [Test]
        public void TryRead_TakesValidFixedRecords_WithTheirHemispheresAndSpeedInKmPerHour()
        {
            byte[] badChecksum = TrcFile.Record("101700.000141226", "5545.1200", "03732.1000", 0x0C);
            // Changing one byte keeps the record's length but breaks its checksum, so the reader
            // has to skip this record and still read the ones after it.
            badChecksum[47]++;
            TrcFile.Write(file,
                TrcFile.Record("101500.000141226", "5545.1200", "03732.1000", 0x0C | 0x01),
                badChecksum,
                TrcFile.Record("101800.000141226", "5545.1200", "03732.1000", 0x04),
                TrcFile.Record("1019xx.000141226", "5545.1200", "03732.1000", 0x0C),
                TrcFile.Record("102000.000141226", "5545.6000", "03733.0000", 0x08 | 0x02));

            GeoPoint[] points;
            Assert.That(TrcFileReader.TryRead(file, out points), Is.True);

            // Of the five records only the first and the last are kept: the second has the broken
            // checksum, the third's flags give no fix, and the fourth's time has letters in it.
            Assert.That(points.Length, Is.EqualTo(2));
            // 5545.1200 is 55 degrees 45.12 minutes, and 55 + 45.12/60 = 55.752; the 0x01 flag
            // marks the southern hemisphere, so the value is negative.
            Assert.That(points[0].Latitude, Is.EqualTo(-55.752).Within(1e-9));
            Assert.That(points[0].Longitude, Is.EqualTo(37.535).Within(1e-9));
            // 18.52 km/h is 10 knots at 1.852 km/h per knot.
            Assert.That(points[0].Speed, Is.EqualTo(18.52).Within(1e-9));
            Assert.That(points[0].Altitude, Is.EqualTo(150.0));
            Assert.That(points[0].Course, Is.Null);
            // The time field is hhmmss.sss followed by six digits of day, month and year, so
            // 101500.000 gives 10:15:00; it is compared in UTC.
            Assert.That(points[0].TimeStamp.ToUniversalTime(), Is.EqualTo(new DateTime(2026, 12, 14, 10, 15, 0, DateTimeKind.Utc)));
            Assert.That(points[1].Latitude, Is.EqualTo(55.76).Within(1e-9));
            // 5545.6000 gives 55 + 45.6/60 = 55.76 north; the 0x02 flag marks the western
            // hemisphere, so 37 + 33/60 = 37.55 becomes -37.55.
            Assert.That(points[1].Longitude, Is.EqualTo(-37.55).Within(1e-9));
        }

        [Test]
        public void TryRead_CutRecordLine_GivesNoPoints_MissingFile_Fails()
        {
            TrcFile.Write(file, TrcFile.Record("101500.000141226", "5545.1200", "03732.1000", 0x0C));
            // One extra byte leaves a partial record at the end. The reader still returns true,
            // but it hands back null rather than the one whole record.
            File.AppendAllText(file, "x");

            GeoPoint[] points;
            Assert.That(TrcFileReader.TryRead(file, out points), Is.True);
            Assert.That(points, Is.Null);
            // A file that does not exist makes TryRead return false.
            Assert.That(TrcFileReader.TryRead(file + ".none", out points), Is.False);
        }
    }
}
