namespace tallaTra.DataGridView.MetaData
{
    /// <summary>
    /// The editor MetaDataHelperControl.SetControlVisibility shows: 1 text, 2 list, 3 date.
    /// </summary>
    public static class ControlType
    {
        public const int Textbox = 1;
        public const int Combobox = 2;
        public const int DatePicker = 3;
    }
}
