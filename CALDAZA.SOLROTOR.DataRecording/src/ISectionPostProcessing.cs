/*
 * Replay start and stop, file name and activation flag for a post-processing section.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionPostProcessing : ISectionBasics
    {
        float ReplayStart { get; }

        float ReplayStop { get; }

        string Filename { get; }

        bool Activated { get; }
    }
}
