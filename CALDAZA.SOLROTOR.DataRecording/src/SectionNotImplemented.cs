/*
 * Handles section kinds that have no reader: Get only logs a warning, GetData does nothing, and
 * the constructor ignores parent.
 */
using System;
using ELSAVIO.Common.Logging;

namespace CALDAZA.SOLROTOR.Data.Recording {
    internal class SectionNotImplemented: IGetTableOfContentOrSection
    {
        public void Get(Int64 aStreamPosition)
        {
            Logger.Warn("NotImplemented.");
        }

        public void GetData(Int64 aStreamPosition)
        {
        }

        public SectionNotImplemented(SOT parent)
        {
        }
    }
}
