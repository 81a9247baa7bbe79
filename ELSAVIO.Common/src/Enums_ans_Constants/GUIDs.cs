/*
 * Holds fixed string identifiers as const fields, so each value is copied into the assemblies that
 * use it, and a change only takes effect after those assemblies are rebuilt.
 */
namespace ELSAVIO.Common.Enums_ans_Constants
{
    public static class GUIDs
    {
        public const string BatteryListenerId = "6819DB6D-11F7-4cb0-ABB9-7700285C43D9";
        public const string IsPostProcessingAcqSelected = "233b6880-6607-459a-b182-08f3b5a1e993";
        public const string IsAcquisitionPaused = "5917E2A9-B9DC-4f89-AA3A-25BBB3A6B83F";
        public const string ForceToSaveSnapshot = "16D8D618-11fC-44D0-829D-16511C87BE89";
        /// <summary>
        /// Unlike the others, this value has a text prefix, so it does not parse as a Guid.
        /// </summary>
        public const string OpenProjectInProgressEvent = "OpenProject-0b2fd6aa-4179-4bea-8124-6ce46938a1c3";
        public const string SotExportUiRequired = "2c0a072f-9847-447e-8bdb-a63018a6e6d9";
    }
}
