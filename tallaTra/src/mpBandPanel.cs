/*
 * Panel for one band: it adds a caption button wired to the tag info, then the given content
 * panel, and keeps the caption text.
 */
namespace tallaTra
{
    internal class mpBandPanel: System.Windows.Forms.Panel
    {
       public mpBandPanel(string caption, mpContentPanel content, mpBandTagInfo bti)
        {
            Caption = caption;
            mpBandButton b = new mpBandButton(caption, bti);

            this.Controls.Add(b);
            this.Controls.Add(content);
        }
        //Caption property in mpBandPanel
        public string Caption { get; set; } = string.Empty;
    }
}
