namespace zalteNia
{
    public static partial class LicenseDefinitions
    {
        /// <summary>
        /// Feature bits and ids the viewer's licensing layer (ELSAVIO.Mainframe CNetLicensing) asks for.
        /// </summary>
        public enum eLICENSEFEATURES
        {
            fdExtraMPEBit = 0x1,
            fdExtraMPE2Bit = 0x2,
            fdExtraMPE3Bit = 0x4,
            fdExtraMPE4Bit = 0x8,
            fdExtraMPE5Bit = 0x10,
            fdExtraLPRBit = 0x20,
            fdExtraVCBit = 0x40,
            fdExtraLPR2Bit = 0x80,
            fdExtraVC2Bit = 0x100,
            fdDemoCountBit = 0x200,
            fdDemoBit = 0x400,
            fdStreamingBit = 0x800,
            fdCMPAlertReceiver = 88
        }
    }
}
