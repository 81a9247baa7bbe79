/*
 * A COM-equivalent enumeration of named members from CompleteSetup to CanSignal, mostly paired as
 * plural and singular names such as InputChannels and InputChannel. No values are assigned, so
 * each member counts up from zero in declaration order, and reordering members changes their
 * numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace UnManagedSetupSqlite
{
    [Guid("6548CF2A-3D14-4DAF-8FD8-E872C9AC1092")]
    [TypeIdentifier("80CFC357-397B-4EB0-AA68-9481F8374C40", "UnManagedSetupSqlite.raldaLor")]
    public enum raldaLor
    {
        CompleteSetup,
        Transducers,
        Transducer,
        InputChannels,
        InputChannel,
        Acquisition,
        SourceChannels,
        SourceChannel,
        Rpm,
        SinRed,
        Srs,
        SteppedSine,
        Processing,
        Saving,
        Throughput,
        Octave,
        TimeFilter,
        Impact,
        Resampling,
        PostProcessing,
        ShockCapture,
        StrainChannels,
        StrainChannel,
        TempChannels,
        TempChannel,
        Sound,
        Frontends,
        Frontend,
        Setup,
        TachoChannels,
        TachoChannel,
        PostAutomation,
        Triggers,
        Trigger,
        GPSSetting,
        CanDevices,
        CanDevice,
        CanSignals,
        /// <summary>
        /// As the last of thirty-nine members, CanSignal is 38, and adding members after it leaves
        /// all earlier values unchanged.
        /// </summary>
        CanSignal
    }
}
