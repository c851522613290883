// Stand-in for the layered-window component (per-pixel alpha borders on a borderless form),
// which can't be had here. It is a plain container: it paints its BackgroundImage like a panel,
// keeps DragSleep and FillBorder as given, and TransformForm does nothing.
using System.Windows.Forms;

namespace AlphaFormTransformer
{
    public class AlphaFormTransformer : Panel
    {
        public uint DragSleep { get; set; }

        public void TransformForm()
        {
        }
    }

    public class AlphaFormMarker : Control
    {
        public uint FillBorder { get; set; }
    }
}
