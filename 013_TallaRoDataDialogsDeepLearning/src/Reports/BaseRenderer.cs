/*
 * Builds the HTML fragments of a training report by filling named templates. It also formats
 * scores as two-decimal, culture-independent strings and copies rescaled source images into the
 * report's data directory. Subclasses supply the parts that differ per training: deploying each
 * element with its images, the headers and any extra data. They call the shared helpers here:
 * RenderRow for one element's row, GenerateOverallStatsToReport for the summary and GetFilters for
 * the filter options. The configuration and the template set are given at construction and used by
 * every render, while DataDir is set separately through SetDataDir.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using TrainingElement = TallaRo.Data.Dialogs.DeepLearning.Config.TrainingElement;


namespace TallaRo.Data.Dialogs.DeepLearning.Reports
{
    /// <summary>
    /// Abstract renderer class that, implements methods for rendering HTML report for any training.
    /// It is implemented for particular trainings in child classes, respectively.
    /// </summary>
    internal abstract class BaseRenderer
    {
      protected TrainingConfig config;
      protected WelreVio.TemplateManager.Templates templates;

      /// <summary>
      /// Bounding size in pixels passed to ImageHelpers.CopyAndRescale when originals are copied
      /// into the report.
      /// </summary>
      internal const int MaxWidth = 1000;
      internal const int MaxHeight = 1000;

      /// <summary>
      /// Has a private setter and is assigned only in SetDataDir, so it stays null until that
      /// method is called.
      /// </summary>
      protected string DataDir //data directory
      {
        get;
        private set;
      }

      public BaseRenderer(TrainingConfig config, WelreVio.TemplateManager.Templates templates)
      {
        this.config = config;
        this.templates = templates;
      }

      /// <summary>
      /// Uses the "F2" format with the invariant culture, so the decimal separator is a point on
      /// any machine locale; 0.456f becomes "0.46".
      /// </summary>
      protected string FToS(float value)
      {
        return value.ToString("F2", CultureInfo.InvariantCulture.NumberFormat);
      }

      protected string FToS(float? value, string def)
      {
        if (!value.HasValue)
        {
          return def;
        }
        return value.Value.ToString("F2", CultureInfo.InvariantCulture.NumberFormat);
      }

      protected string FToS(double value)
      {
        return value.ToString("F2", CultureInfo.InvariantCulture.NumberFormat);
      }

      /// <summary>
      /// With the default argument, a null value returns null rather than a placeholder string.
      /// </summary>
      protected string FToS(double? value, string def = null)
      {
        if (!value.HasValue)
        {
          return def;
        }
        return value.Value.ToString("F2", CultureInfo.InvariantCulture.NumberFormat);
      }

      /// <summary>
      /// The value is not scaled here: 87.5 becomes "87.50%", and a null gives "-".
      /// </summary>
      protected string FToPercent(float? value)
      {
        if (!value.HasValue)
        {
          return "-";
        }
        return value.Value.ToString("F2", CultureInfo.InvariantCulture.NumberFormat) + "%";
      }

      protected string FToPercent(double? value)
      {
        if (!value.HasValue)
        {
          return "-";
        }
        return value.Value.ToString("F2", CultureInfo.InvariantCulture.NumberFormat) + "%";
      }

      /// <summary>
      /// Basic number formatting into two decimal places.
      /// </summary>
      /// <param name="value">Raw number that should be formatted.</param>
      /// <param name="usePercentageScore">If true, score is multiplied by 100 and terminating % character is appended.
      /// Otherwise, it's left unchanged.</param>
      /// <returns></returns>
      protected string FormatScore(float? value, bool usePercentageScore)
      {
        // Multiplying a null float? by 100 stays null, so scaling before the null check is
        // harmless. With percentages on, 0.8734 becomes 87.34 and then "87.34%"; without them it
        // becomes "0.87".
        if (usePercentageScore)
        {
          value = value * 100;
        }
        if (value == null)
        {
          return "-";
        }
        string s = FToS((double?)value, null);
        if (usePercentageScore)
        {
          s += "%";
        }
        return s;
      }

      protected virtual string RenderRow(string name, TrainingElement element, object masks, string friendlyName, bool rawScore = true, WelreVio.TemplateManager.VariableArguments args = null)
      {
        var score = FormatScore(element.Score, !rawScore);
        // Colour for a missing class: the None class colour blended with white at 0.6, used when
        // the actual or predicted class is null.
        var mainColor = Colors.RGBColor.AsHTMLColor(Colors.RGBColor.Blend(TrainingClass.None.AsColor, Color.White, 0.6f));
        var template = templates[name];
        var templateName = friendlyName;
        var templateActual = templates["colored_name"];
        var actualName = element.ActualClass?.Name ?? TrainingClass.None.Name;
        // A null ActualClass shows the None name in mainColor; otherwise its own colour is blended
        // with white in the same way.
        var actualColor = (element.ActualClass == null ? null : Colors.RGBColor.AsHTMLColor(Colors.RGBColor.Blend(element.ActualClass.AsColor, Color.White, 0.6f))) ?? mainColor;
        var actualString = templateActual.Render(new { name = actualName, color = actualColor });
        var templatePredicted = templates["colored_name"];
        var predictedName = element.Predicted?.Name ?? TrainingClass.None.Name;
        var predictedColor = (element.Predicted == null ? null : Colors.RGBColor.AsHTMLColor(Colors.RGBColor.Blend(element.Predicted.AsColor, Color.White, 0.6f))) ?? mainColor;
        var predictedString = templatePredicted.Render(new { name = predictedName, color = predictedColor });
        var reportScore = score;
        var reportMasks = masks;
        var reportFilters = config.GetFilterStubs(element);
        // The element counts as test data when its trained set, or its plain set if no trained set
        // is recorded, is Test; any other set uses the training_image template.
        var reportTemplate = (element.TrainedTypeOfSet ?? element.TypeOfSet) == TypeOfSet.Test ?
          templates["test_image"].Render() : templates["training_image"].Render();
        var reportConfidence = element.IsConfident;
        var reportArgs = args;
        var templated = template.Render(new
        {
          friendlyName = templateName,
          actual = actualString,
          predicted = predictedString,
          score = reportScore,
          masks = reportMasks,
          filters = reportFilters,
          image = reportTemplate,
          confident = reportConfidence,
          args = reportArgs
        });
        return templated;
      }

      internal abstract void DeployImages(TrainingElement i, string dataDir);

      /// <summary>
      /// Applies the same trained-set-first rule as RenderRow to split elements. The training score
      /// goes through FToPercent and the test score through FToS, so only the training score gets a
      /// "%" sign; either shows "-" when ComputeScore returns null.
      /// </summary>
      internal virtual void GenerateOverallStatsToReport(out string html)
      {
        html = templates["overall_co"].Render(new
        {
          score = FToPercent(config.ComputeScore(e => (e.TrainedTypeOfSet ?? e.TypeOfSet) == TypeOfSet.Training)),
          score_for_test_set = FToS(config.ComputeScore(e => (e.TrainedTypeOfSet ?? e.TypeOfSet) == TypeOfSet.Test), "-")
        });
      }

      internal void GetFilters(out string html)
      {
        StringBuilder sb = new StringBuilder();
        // The "showall" option always comes first, followed by one option per filter in
        // config.Filters order; with no filters only this option is produced.
        sb.AppendLine(templates["option"].Render(new
        {
          value = "showall",
          name = "All Images"
        }));
        foreach (var filter in config.Filters)
        {
          var filterHtml = templates["option"].Render(new
          {
            value = filter.Stub,
            name = filter.Name
          });
          sb.AppendLine(filterHtml);
        }
        html = sb.ToString();
      }

      protected string Render(string name, object o)
      {
        return templates.Render(name, o);
      }

      protected string Render(string name, string parameter, object o)
      {
        return templates.Render(name, parameter, o);
      }

      #region Image
      // draw tiny image representing the region
      protected static void SaveOriginalAsJpg(TrainingElement element, string dataDir)
      {
        // The element's unique name keeps its base and gets a .jpg extension, e.g. "part.png"
        // becomes "part.jpg" inside dataDir.
        string fileName = element.UniqueName;
        fileName = Path.ChangeExtension(fileName, ".jpg");
        var image = Path.Combine(dataDir, fileName);
        ImageHelpers.CopyAndRescale(element.FullPath, image, MaxWidth, MaxHeight);
      }
      #endregion

      internal abstract void DeployElementToReport(TrainingElement element, string dataDir, out string html);

      /// <summary>
      /// No-op by default; subclasses override it to add data beyond the per-element output.
      /// </summary>
      public virtual void DeployAdditionalData(string dataDir)
      {
        // E.g. graphs
      }

      public void SetDataDir(string dataDir)
      {
        DataDir = dataDir;
      }

      internal abstract string DeployHeaders();
    }
}
