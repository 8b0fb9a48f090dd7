/*
 * Stores saved layouts of grid views and bar managers as strings. LayoutSerializer converts
 * between those strings and the stream-based save and restore callbacks that the controls expose.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class LayoutConfig : ConfigBase
    {
        #region Constructors

        public LayoutConfig() { }

        #endregion

        #region Properties

        /// <summary>
        /// A null or empty value means no layout to restore, because LayoutSerializer.RestoreLayout
        /// returns early on either.
        /// </summary>
        [DataMember]
        public string MainFormBarManager { get; set; }
        [DataMember]
        public string LogGridView { get; set; }
        [DataMember]
        public string LogBarManager { get; set; }

        [DataMember]
        public string ExplorerGridView { get; set; }
        [DataMember]
        public string ExplorerGridViewGroups { get; set; }
        [DataMember]
        public string ExplorerGridViewBarManager { get; set; }
        #endregion

        #region Methods

        protected override void SetDefaultValues() { }

        #endregion
    }

    static class LayoutSerializer
    {
        /// <summary>
        /// The callback writes into a memory stream. The stream is rewound and read back as text.
        /// Without the rewind, ReadToEnd would start at the end and return an empty string.
        /// </summary>
        public static string SaveLayout(Action<Stream> saveLayoutAction)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                using (StreamReader reader = new StreamReader(memStream))
                {
                    saveLayoutAction(memStream);
                    memStream.Position = 0;

                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Writes the text into a memory stream with a StreamWriter, then hands that stream to the
        /// callback.
        /// </summary>
        public static void RestoreLayout(string layout, Action<Stream> restoreLayoutAction)
        {
            // Null or empty input never calls the callback, so the control keeps its current
            // layout.
            if (String.IsNullOrEmpty(layout)) return;

            using (var memStream = new MemoryStream())
            {
                using (var writer = new StreamWriter(memStream))
                {
                    writer.Write(layout);
                    // The writer buffers, so without Flush the stream could still be empty or
                    // partial when the callback reads it.
                    writer.Flush();

                    // Rewound so the callback reads from the first byte.
                    memStream.Position = 0;
                    try
                    {
                        restoreLayoutAction(memStream);
                    }
                    // this is ugly, but told is that it's safe to swallow restore exceptions here
                    // http://www.devexpress.com/Support/Center/Question/Details/T190868
                    catch { }
                }
            }
        }
    }
}
