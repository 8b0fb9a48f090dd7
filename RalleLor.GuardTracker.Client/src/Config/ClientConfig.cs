/*
 * Holds the client's persisted settings as a data-contract tree and reads or writes it to one XML
 * file in the user's config folder. Most properties are nested config sections. SetDefaultValues
 * gives each section its own new instance and picks TCP as the priority transport for commands.
 * SerializeToFile writes the whole tree in one call. DeserializeFromFile reads it back and
 * substitutes a freshly constructed config when the helper yields null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Config
{
    [DataContract]
    public class ClientConfig : ConfigBase
    {
        #region Constants and Fields

        /// <summary>
        /// Resolved once when the type initializes, so saving and loading both use the same path
        /// for the life of the process.
        /// </summary>
        static readonly string configFileName = AppHelper.GetUserConfigFullPath("config.xml");

        #endregion

        #region Constructors

        public ClientConfig() { }

        #endregion

        #region Properties

        [DataMember]
        public Transport CommandPriorityTransport { get; set; }

        [DataMember]
        public MainFormConfig MainForm { get; set; }

        [DataMember]
        public LogConfig Log { get; set; }

        [DataMember]
        public List<MapConfig> MapInfoList { get; set; }

        [DataMember]
        public FormLayoutConfig DataEditorFormLayout { get; set; }

        [DataMember]
        public FormLayoutConfig SettingsFormLayout { get; set; }

        [DataMember]
        public ExplorerConfig Explorer { get; set; }

        [DataMember]
        public SettingsConfig Settings { get; set; }

        [DataMember]
        public LayoutConfig Layout { get; set; }

        [DataMember]
        public bool SilentMode { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Every nested section gets a new object so code can reach into it without null checks.
        /// SilentMode is not assigned here and keeps whatever value it already has.
        /// </summary>
        protected override void SetDefaultValues()
        {
            MainForm = new MainFormConfig();
            Log = new LogConfig();
            DataEditorFormLayout = new FormLayoutConfig();
            SettingsFormLayout = new FormLayoutConfig();
            MapInfoList = new List<MapConfig>();
            CommandPriorityTransport = Transport.TCP;
            Explorer = new ExplorerConfig();
            Settings = new SettingsConfig();
            Layout = new LayoutConfig();
        }

        /// <summary>
        /// Adds no checks beyond the base validation.
        /// </summary>
        protected override void ValidateDeserializedData()
        {
            base.ValidateDeserializedData();
        }

        #endregion

        #region Methods

        public void SerializeToFile()
        {
            DataContractSerializeHelper<ClientConfig>.SerializeToFile(this, configFileName);
        }

        public static ClientConfig DeserializeFromFile()
        {
            ClientConfig result = DataContractSerializeHelper<ClientConfig>.DeserializeFromFile(configFileName);
            // Callers always get an object, never null, even when the helper returns no result.
            return result ?? new ClientConfig();
        }

        #endregion
    }
}
