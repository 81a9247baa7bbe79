using System;

namespace CALDAZA.SOLROTOR.Common.Attributes
{
    /// <summary>
    /// A note on a section member that tells how its value is to be read; several may stand on
    /// one member. It only carries the text.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CommentaryAttribute : Attribute
    {
        public CommentaryAttribute(string commentary)
        {
            Commentary = commentary;
        }

        public string Commentary { get; private set; }
    }
}
