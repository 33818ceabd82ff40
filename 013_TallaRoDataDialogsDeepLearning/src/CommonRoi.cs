using BravaRex;

namespace TallaRo.Data.Dialogs.DeepLearning
{
/// <summary>
/// Represents common RegionOfInterest shape among multiple region of interest shapes.
/// </summary>
public class CommonRoi
{
    /// <summary>
    /// Gets or sets the box.
    /// </summary>
    /// <value>
    /// The box.
    /// </value>
    public Box Box
    {
        // The box shared by several regions of interest. SolutionData uses it as the crop and
        // offset area for solutions.
        get; set;
    }
}
}
