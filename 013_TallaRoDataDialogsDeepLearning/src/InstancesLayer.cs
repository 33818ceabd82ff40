/*
 * Region overlay that paints the masks of a set of training objects, each in its class colour,
 * onto a single bitmap.
 */
using TallaRo.Data.Dialogs.Generic;
using BravaRex;
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using ColorHandler = TallaRo.Data.Dialogs.DeepLearning.Config.TrainingClass;
using ObjectMask = TallaRo.Data.Dialogs.DeepLearning.Config.ObjectMask;
using System.Drawing;
using Size = System.Drawing.Size;

namespace TallaRo.Data.Dialogs.DeepLearning
{
internal class InstancesLayer : RegionShape
{
    public InstancesLayer() : base(1, 1)
    {
    }

    public override void Clear()
    {
        base.Clear();
        using (var g = Graphics.FromImage(base.Bitmap))
        {
            g.Clear(Color.Transparent);
        }

        base.UpdateMipMap();
    }

    internal void ImportInstances(IEnumerable<TrainingObjectWrapper> enumerable)
    {
        // Importing always clears first, so an empty input leaves a blank transparent layer.
        Clear();

        if (!enumerable.Any())
        {
            return;
        }

        var objectMasks = enumerable.Select(e => e.Object as ObjectMask);

        // The layer takes the largest frame width and height among the masks; for example, frames
        // of 640x480 and 800x400 give an 800x480 layer.
        int w = objectMasks.Max(o => o.Mask.Region.FrameWidth);
        int h = objectMasks.Max(o => o.Mask.Region.FrameHeight);

        base.Size = new Size(w, h);
        foreach (var mask in objectMasks)
        {
            base.DrawRegion(Bitmap, mask.Mask.Region, mask.Class.AsColor);
        }

        base.UpdateMipMap();
    }
}
}
