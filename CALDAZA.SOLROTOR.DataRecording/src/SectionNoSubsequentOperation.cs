/*
 * Ends a chain of section readers: Get and GetData take a position and do nothing, so neither the
 * stream nor the parent is touched.
 */
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Logging;
using System;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionNoSubsequentOperation : ParentAndReader, IGetTableOfContentOrSection
    {
        public void Get(Int64 aStreamPosition)
        {
            
        }
        public void GetData(Int64 aStreamPosition)
        {
            
        }
        public SectionNoSubsequentOperation(SOT parent) : base(parent)
        {
        }
    }
}
