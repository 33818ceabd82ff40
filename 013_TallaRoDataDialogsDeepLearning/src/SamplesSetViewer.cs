using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
/// <summary>
/// Additional filter for dataset viewer.
/// </summary>
public abstract class AdditionalFilter
{
    /// <summary>
    /// Determines whether the provided training set element has to be shown in the training set viewer.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// A value indicating a successful filtration.
    /// </returns>
    public abstract bool Filter(IElement element);

    /// <summary>
    /// Gets or sets the options that filter allows to for specific parameter.
    /// </summary>
    /// <value>
    /// The options.
    /// </value>
    public string[] Options
    {
        get; set;
    }

    /// <summary>
    /// Gets or sets the state of filter refering to specific parameter.
    /// </summary>
    /// <value>
    /// The state.
    /// </value>
    public string[] State { get; set; }

    /// <summary>
    /// Gets or sets the name of filter.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name
    {
        get; set;
    }

    /// <summary>
    /// Gets a value indicating whether filter is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if this filter is active; otherwise, <c>false</c>.
    /// </value>
    public virtual bool IsActive { get; }

    /// <summary>
    /// Gets the type of filter.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public FilterType Type
    {
        get; protected set;
    }

    /// <summary>
    /// Disables the filter.
    /// </summary>
    public void Disable()
    {
        // A null State makes IsActive false in the shown subclasses, and their Filter then passes
        // every element.
        State = null;
    }
}

/// <summary>
/// Represents filter for actual name (class).
/// </summary>
/// <seealso cref="AdditionalFilter" />
public class ActualNameFilter : AdditionalFilter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ActualNameFilter"/> class.
    /// </summary>
    public ActualNameFilter()
    {
        Name = Translator.Tr("Actual class");
        Type = FilterType.Choice;
    }

    /// <summary>
    /// Gets a value indicating whether filter is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if this filter is active; otherwise, <c>false</c>.
    /// </value>
    public override bool IsActive => State != null;

    /// <summary>
    /// Determines whether the provided training set element has to be shown in the training set viewer.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// A value indicating a successful filtration.
    /// </returns>
    public override bool Filter(IElement element)
    {
        // An inactive filter, or one with nothing chosen, lets every element through.
        if (State == null || State.Length == 0)
        {
            return true;
        }

        // The cast throws if the viewer passes any IElement that is not a TrainingElement.
        TrainingElement el = (TrainingElement)element;
        if (el.ActualClass == null)
        {
            // An element with no actual class matches only when the "None" class name is among the
            // chosen options.
            return State.Contains(TrainingClass.None.Name);
        }
        return State.Contains(el.ActualClass.Name);
    }
}

/// <summary>
/// Represents filter for predicted name (class).
/// </summary>
/// <seealso cref="AdditionalFilter" />
public class PredictedNameFilter : AdditionalFilter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PredictedNameFilter"/> class.
    /// </summary>
    public PredictedNameFilter()
    {
        Type = FilterType.Choice;
        Name = Translator.Tr("Predicted class");

        // Translated once here so the comparison in Filter uses the same text the options list
        // shows.
        notClassifiedLabel = Translator.Tr("Not classified");
    }

    /// <summary>
    /// Gets a value indicating whether filter is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if this filter is active; otherwise, <c>false</c>.
    /// </value>
    public override bool IsActive => State != null;

    /// <summary>
    /// Determines whether the provided training set element has to be shown in the training set viewer.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// A value indicating a successful filtration.
    /// </returns>
    public override bool Filter(IElement element)
    {
        if (State == null || State.Length == 0)
        {
            return true;
        }

        TrainingElement el = (TrainingElement)element;

        // "Not classified" matches elements with no prediction or a None prediction; if it does
        // not match, the element can still pass through its predicted class name below.
        if (State.Contains(notClassifiedLabel))
        {
            if (el.Predicted == null || el.Predicted == TrainingClass.None)
            {
                return true;
            }
        }

        // Without a prediction the element cannot match any class name, so it fails unless "Not
        // classified" was chosen.
        if (el.Predicted == null)
        {
            return false;
        }

        return State.Contains(el.Predicted.Name);
    }

    private readonly string notClassifiedLabel;
}

/// <summary>
/// Represents filter for actual features.
/// </summary>
/// <seealso cref="AdditionalFilter" />
public class ActualFeaturesFilter : AdditionalFilter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ActualFeaturesFilter"/> class.
    /// </summary>
    public ActualFeaturesFilter()
    {
        Name = Translator.Tr("Actual features");
        Type = FilterType.Choice;
    }

    /// <summary>
    /// Gets a value indicating whether filter is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if this filter is active; otherwise, <c>false</c>.
    /// </value>
    public override bool IsActive => State != null;

    /// <summary>
    /// Determines whether the provided training set element has to be shown in the training set viewer.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// A value indicating a successful filtration.
    /// </returns>
    public override bool Filter(IElement element)
    {
        if (State == null || State.Length == 0)
        {
            return true;
        }

        TrainingElement el = (TrainingElement)element;
        // Elements with no region list never pass, even when the None option is chosen.
        if (el.Regions == null)
        {
            return false;
        }

        // Empty regions count as no feature. Duplicate class names are harmless because Intersect
        // and Any ignore them.
        var elems = el.Regions.Where(mr => !mr.Region.Empty).Select(mr => mr.Class.Name);

        // With no nonempty regions the element passes only if the None class name is among the
        // chosen options.
        if (!elems.Any() && State.Contains(TrainingClass.None.Name))
        {
            return true;
        }

        return State.Intersect(elems).Any();
    }
}

/// <summary>
/// Represents filter for predicted features.
/// </summary>
/// <seealso cref="AdditionalFilter" />
public class PredictedFeaturesFilter : AdditionalFilter
{
    private readonly string missingResultsLabel;
    private readonly SupervisedTrainingConfig config;

    /// <summary>
    /// Initializes a new instance of the <see cref="PredictedFeaturesFilter"/> class.
    /// </summary>
    /// <param name="config">The configuration.</param>
    public PredictedFeaturesFilter(TrainingConfig config)
    {
        Name = Translator.Tr("Predicted features");
        Type = FilterType.Choice;

        // The cast throws when the configuration is not supervised, so this filter fits only
        // supervised training.
        this.config = (SupervisedTrainingConfig)config;

        missingResultsLabel = Translator.Tr("No results");
    }

    /// <summary>
    /// Gets a value indicating whether filter is active.
    /// </summary>
    /// <value>
    /// <c>true</c> if this filter is active; otherwise, <c>false</c>.
    /// </value>
    public override bool IsActive => State != null;

    /// <summary>
    /// Determines whether the provided training set element has to be shown in the training set viewer.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>
    /// A value indicating a successful filtration.
    /// </returns>
    public override bool Filter(IElement element)
    {
        if (State == null || State.Length == 0)
        {
            return true;
        }

        var tElem = (TrainingElement)element;
        // This recomputes the feature statistics every time Filter is called, once per element on
        // each refresh.
        var heatmaps = tElem.DetectFeaturesStats();

        List<string> resultList = new List<string>();
        foreach (var h in heatmaps.HeatmapsHistograms.Pairs)
        {
            var histogram = h.Item2;
            using (var newHisto = new Histogram())
            {
                // Cuts config.Threshold bins from the low end. For example, with 256 bins and
                // Threshold 128, bins from 128 up to 128 remain, so a feature counts only when its
                // heatmap has pixels at or above the threshold.
                BravaRexKit.SELRIREN.CropHistogram(histogram, config.Threshold, histogram.BinCount - config.Threshold, newHisto);

                double sum = 0;
                BravaRexKit.SELRIREN.HistogramSum(newHisto, ref sum);

                // A feature counts as predicted when any heatmap pixels remain above the
                // threshold.
                if (sum > 0)
                {
                    resultList.Add(h.Item1);
                }
            }
        }

        // "No results" matches elements where no heatmap crossed the threshold.
        if (!resultList.Any() && State.Contains(missingResultsLabel))
        {
            return true;
        }

        return State.Intersect(resultList).Any();
    }
}

/// <summary>
/// A menu item that stands for one training class and shows its colour beside its name.
/// </summary>
internal class ClassStripMenuItem : ToolStripMenuItem
{
    public TrainingClass Class { get; }

    public ClassStripMenuItem(TrainingClass newClass)
    {
        Tag = newClass;
        Text = newClass.Name;
        // The square swatch is sized to the item height when the item is created, and SizeToFit
        // scales it afterwards.
        Image = new Bitmap(Height, Height);
        ImageScaling = ToolStripItemImageScaling.SizeToFit;
        Class = newClass;

        using (var g = Graphics.FromImage(Image))
        {
            // The swatch is filled with the class colour so each menu entry shows its class.
            g.Clear(Class.AsColor);
        }
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // The item owns the swatch bitmap it created, so it disposes it after the base disposal.
        Image?.Dispose();
    }
}
}
