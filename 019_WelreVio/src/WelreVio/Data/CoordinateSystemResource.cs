namespace WelreVio.Data
{
    /// <summary>
    /// A coordinate system a shape is drawn in; null draws in the image's own coordinates.
    /// </summary>
    public class CoordinateSystemResource
    {
    }
}
