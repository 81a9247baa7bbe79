namespace tallaTra.selraRio
{
    /// <summary>
    /// Integer column; typing is filtered by IntegerKeyPress.
    /// </summary>
    public class selraRioColumnInteger : selraRioColumn
    {
        public selraRioColumnInteger(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
        }

    }
}
