/*
 * Impact section; the only member it adds to ISectionBasics is Activated.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionImpact : ISectionBasics
    {
        bool Activated { get; }
    }
}
