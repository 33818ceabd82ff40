using TallaRo.Data;

namespace WelreVio.Data
{
    /// <summary>
    /// An axis-aligned box drawn over the image: a rectangle of the region editor that keeps its angle at 0.
    /// </summary>
    public class Box : TallaRo.Shapes.Rectangle
    {
        public Box(IDisplay display) : base(display)
        {
        }
    }
}
