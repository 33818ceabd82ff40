using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using WelreVio;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Reports
{
    /// <summary>
    /// Writes the HTML training report of a model: the model and service, the scores, and a row
    /// per image with its picture, set, class and result; pictures go to a folder beside the file.
    /// The page's parts are the templates of ReportTemplates.html.
    /// </summary>
    internal static class ReportRenderer
    {
        public class AdditionalParameters
        {
            public string ServiceVersion { get; set; }
        }

        /// <summary>
        /// The renderer of the report's rows, the same for every tool.
        /// </summary>
        private class ElementsRenderer : BaseRenderer
        {
            public ElementsRenderer(TrainingConfig config, TemplateManager.Templates templates) : base(config, templates)
            {
            }

            internal override void DeployImages(TrainingElement i, string dataDir) => SaveOriginalAsJpg(i, dataDir);

            internal override void DeployElementToReport(TrainingElement element, string dataDir, out string html)
            {
                var image = Path.GetFileName(dataDir) + "/" + Path.ChangeExtension(element.UniqueName, ".jpg");
                html = RenderRow("row", element, "<img src=\"" + image + "\">", element.FriendlyFileName, config.ScoreType != ScoreType.Accuracy);
            }

            internal override string DeployHeaders() => Render("header", new { });
        }

        /// <summary>
        /// Returns false when cancelled; the progress goes from 0 to 1 over the images.
        /// </summary>
        public static bool SaveReport(TrainingConfig model, string filePath, Action<float> progress, CancellationToken token,
            ObtainedModelInformation trainingResults, AdditionalParameters parameters)
        {
            string text;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ReportTemplates.html"))
            using (var reader = new StreamReader(stream))
                text = reader.ReadToEnd();
            var templates = TemplateManager.LoadFromString(text);
            var renderer = new ElementsRenderer(model, templates);

            var dataDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), Path.GetFileNameWithoutExtension(filePath) + "_files");
            Directory.CreateDirectory(dataDir);
            renderer.SetDataDir(dataDir);

            var rows = new StringBuilder();
            for (int i = 0; i < model.Elements.Count; i++)
            {
                if (token.IsCancellationRequested)
                    return false;
                var element = model.Elements[i];
                if (element.Valid)
                    renderer.DeployImages(element, dataDir);
                renderer.DeployElementToReport(element, dataDir, out var row);
                rows.AppendLine(row);
                progress?.Invoke((i + 1) / (float)model.Elements.Count);
            }

            renderer.DeployAdditionalData(dataDir);
            renderer.GenerateOverallStatsToReport(out var overall);
            renderer.GetFilters(out var filters);
            var html = templates["report"].Render(new
            {
                title = Translator.Tr("Training report"),
                editor = model.EditorName,
                model = model.FullLocationDir,
                date = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
                service = parameters?.ServiceVersion ?? "-",
                trainingTime = trainingResults == null ? "-" : (trainingResults.TrainingTimeMs / 1000).ToString(),
                overall,
                filters,
                headers = renderer.DeployHeaders(),
                rows = rows.ToString()
            });
            File.WriteAllText(filePath, html, Encoding.UTF8);
            return true;
        }
    }
}
