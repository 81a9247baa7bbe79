// Stand-in for the icon store of the image manager ActiveX (ImageManagerIcons, ImageManagerIcon):
// icons loaded from .ico files, kept by command id and image state.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace XtremeCommandBars
{
    public class ImageManagerIcons : IEnumerable
    {
        private readonly List<ImageManagerIcon> _icons = new List<ImageManagerIcon>();

        public int Count => _icons.Count;

        public void LoadIcon(string Path, int Command, XTPImageState imageState)
        {
            using (Icon icon = new Icon(Path))
                _icons.Add(new ImageManagerIcon(Command, imageState, icon.ToBitmap()));
        }

        public IEnumerator GetEnumerator() => _icons.GetEnumerator();
    }

    public class ImageManagerIcon
    {
        internal ImageManagerIcon(int id, XTPImageState state, Image image)
        {
            Id = id;
            State = state;
            Image = image;
        }

        public int Id { get; }
        internal XTPImageState State { get; }
        internal Image Image { get; }
    }
}
