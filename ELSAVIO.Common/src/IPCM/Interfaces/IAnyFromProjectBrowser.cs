namespace ELSAVIO.Common.IPCM.Interfaces
{
    using System;
    using CALDAZA.SOLROTOR.Common.IPCM;

    /// <summary>
    /// Callbacks from the project browser host to any client tool (the counterpart of IAnyToProjectBrowser).
    /// </summary>
    public interface IAnyFromProjectBrowser
    {
    }

    /// <summary>
    /// What changed in the project browser, sent to the client tools.
    /// </summary>
    [Serializable]
    public class ProjectBrowserDataChangedEventArgs : EventArgs
    {
        public KindOfData KindOfData { get; set; }
        public KindOfDataChanging KindOfDataChanging { get; set; }
    }
}
