namespace tallaTra
{
    //Tag Information
    internal class mpBandTagInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ob"></param>
        /// <param name="index"></param>
        public mpBandTagInfo(mpOutlookBar ob, int index)
        {
            this.outlookBar = ob;
            this.index = index;
        }

        public mpOutlookBar outlookBar;
        /// <summary>
        /// Band position handed to SelectBand when the band's button is clicked.
        /// </summary>
        public int index;
    }
}
