using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace TallaRo.Data.Dialogs.DeepLearning.Importers
{
    /// <summary>
    /// A class of the imported project: its name and the colour its tool is drawn with.
    /// </summary>
    internal class ClassDefinition
    {
        public string Name { get; set; }
        public Color? Color { get; set; }
    }

    /// <summary>
    /// Creates the importer of a format.
    /// </summary>
    internal static class ImporterFactory
    {
        public static IImporter Create(ImporterType type)
        {
            switch (type)
            {
                case ImporterType.Zillin:
                    return new Zillin.ZillinImporter();
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}

namespace TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin
{
    /// <summary>
    /// An annotation project in the Zillin JSON file: its tools (one per class), questions and data sets.
    /// </summary>
    internal class ZillinProject : IProject
    {
        [JsonProperty("projectId")] public string ProjectId { get; set; }
        [JsonProperty("projectName")] public string ProjectName { get; set; }
        [JsonProperty("exportDate")] public DateTime ExportDate { get; set; }
        [JsonProperty("exportFileSchemeVersion")] public string ExportFileSchemeVersion { get; set; }
        [JsonProperty("dataFilterType")] public string DataFilterType { get; set; }
        [JsonProperty("tools")] public List<ZillinToolDefinition> Tools { get; set; } = new List<ZillinToolDefinition>();
        [JsonProperty("questions")] public List<ZillinQuestionDefinition> Questions { get; set; } = new List<ZillinQuestionDefinition>();
        [JsonProperty("dataSets")] public List<ZillinDataSet> ZillinDataSets { get; set; } = new List<ZillinDataSet>();

        [JsonIgnore] public IList<IDataSet> DataSets => ZillinDataSets.Cast<IDataSet>().ToList();

        [JsonIgnore]
        public IList<ClassDefinition> Schema => Tools
            .Select(t => new ClassDefinition { Name = t.Name, Color = TryParseColor(t.Color) })
            .Concat(Questions.Select(q => new ClassDefinition { Name = q.Text }))
            .ToList();

        private static Color? TryParseColor(string html)
        {
            try { return string.IsNullOrEmpty(html) ? null : ColorTranslator.FromHtml(html); }
            catch (Exception) { return null; }
        }
    }

    internal class ZillinToolDefinition
    {
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("type")] public string Type { get; set; }
        [JsonProperty("color")] public string Color { get; set; }
        [JsonProperty("isUsed")] public bool IsUsed { get; set; }
    }

    internal class ZillinQuestionDefinition
    {
        [JsonProperty("text")] public string Text { get; set; }
        [JsonProperty("answerType")] public string AnswerType { get; set; }
        [JsonProperty("possibleAnswers")] public List<string> PossibleAnswers { get; set; } = new List<string>();
        [JsonProperty("isRequired")] public bool IsRequired { get; set; }
        [JsonProperty("isUsed")] public bool IsUsed { get; set; }
        [JsonProperty("scopes")] public List<string> Scopes { get; set; } = new List<string>();
        [JsonProperty("priority")] public int Priority { get; set; }
    }

    internal class ZillinDataSet : IDataSet
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("images")] public List<ZillinImage> ZillinImages { get; set; } = new List<ZillinImage>();

        [JsonIgnore] public IList<IImage> Images => ZillinImages.Cast<IImage>().ToList();
    }

    internal class ZillinImage : IImage
    {
        [JsonProperty("id")] public string ImageId { get; set; }
        [JsonProperty("fileStorageId")] public string FileStorageId { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("set")] public string Set { get; set; }
        [JsonProperty("annotations")] public List<ZillinAnnotation> ZillinAnnotations { get; set; } = new List<ZillinAnnotation>();

        [JsonIgnore] public ZillinDataSet ParentDataSet { get; set; }
        [JsonIgnore] public IList<IAnnotation> Annotations => ZillinAnnotations.Cast<IAnnotation>().ToList();
    }

    /// <summary>
    /// The shapes one author drew on an image (segmentations) and the answers given to the questions.
    /// </summary>
    internal class ZillinAnnotation : IAnnotation
    {
        [JsonProperty("annotationDate")] public DateTime AnnotationDate { get; set; }
        [JsonProperty("author")] public string AnnotationsAuthor { get; set; }
        [JsonProperty("reviewStatus")] public string ReviewStatus { get; set; }
        [JsonProperty("segmentation")] public List<ZillinSegmentation> Segmentation { get; set; } = new List<ZillinSegmentation>();
        [JsonProperty("answers")] public List<ZillinAnswer> Answers { get; set; } = new List<ZillinAnswer>();

        [JsonIgnore] public ZillinImage ParentImage { get; set; }
        [JsonIgnore] internal List<ZillinQuestionDefinition> QuestionDefinitions { get; set; } = new List<ZillinQuestionDefinition>();

        [JsonIgnore]
        public IList<IShapesSet> ImportedShapesSets
        {
            get
            {
                var sets = Segmentation.GroupBy(s => s.ClassName)
                    .Select(g => (IShapesSet)new ZillinShapesSet(this, g.Key, g.Select(s => ShapesFactory.Parse(s.Selection)).ToList()))
                    .ToList();
                foreach (var answer in Answers)
                {
                    var definition = QuestionDefinitions.FirstOrDefault(q => q.Text == answer.Question);
                    sets.Add(new ZillinShapesSet(this, answer.Question, new List<IImportedShape>
                    {
                        new ZillinBoolQuestion(definition?.AnswerType, answer.Answer, definition?.Priority ?? 0)
                    }));
                }
                return sets;
            }
        }
    }

    internal class ZillinSegmentation
    {
        [JsonProperty("className")] public string ClassName { get; set; }
        [JsonProperty("selection")] public string Selection { get; set; }
    }

    internal class ZillinAnswer
    {
        [JsonProperty("question")] public string Question { get; set; }
        [JsonProperty("answer")] public string Answer { get; set; }
    }

    internal class ZillinShapesSet : IShapesSet
    {
        public ZillinShapesSet(ZillinAnnotation parentAnnotation, string className, List<IImportedShape> shapes)
        {
            ParentAnnotation = parentAnnotation;
            ClassName = className;
            Shapes = shapes;
        }

        public ZillinAnnotation ParentAnnotation { get; }
        public string ClassName { get; }
        public List<IImportedShape> Shapes { get; }
    }

    /// <summary>
    /// An answer to an image-scoped question; pass/fail and true/false answers read as a boolean (true = defect).
    /// </summary>
    internal class ZillinBoolQuestion : IImportedShape
    {
        private readonly string answerType;
        private readonly string answer;

        public ZillinBoolQuestion(string answerType, string answer, int priority)
        {
            this.answerType = answerType;
            this.answer = answer;
            Priority = priority;
        }

        public int Priority { get; }

        public ShapeCompatibility ShapeCompatibility =>
            answerType == nameof(ZillinQuestionType.StatusPassFail) || answerType == nameof(ZillinQuestionType.TrueFalse)
                ? ShapeCompatibility.Boolean : ShapeCompatibility.None;

        public bool GetBool() => string.Equals(answer, "Fail", StringComparison.OrdinalIgnoreCase) || string.Equals(answer, "True", StringComparison.OrdinalIgnoreCase);

        public BravaRex.Region GetRegion(int width, int height) => throw new InvalidOperationException();
        public BravaRex.Path GetPath() => throw new InvalidOperationException();
        public BravaRex.Point2D GetPoint() => throw new InvalidOperationException();
        public BravaRex.Rectangle2D GetRectangle() => throw new InvalidOperationException();
    }

    internal class ZillinImporter : IImporter
    {
        public IProject ImportProject(string path)
        {
            var project = JsonConvert.DeserializeObject<ZillinProject>(File.ReadAllText(path));
            if (project == null)
                return null;
            foreach (var dataSet in project.ZillinDataSets)
                foreach (var image in dataSet.ZillinImages)
                {
                    image.ParentDataSet = dataSet;
                    foreach (var annotation in image.ZillinAnnotations)
                    {
                        annotation.ParentImage = image;
                        annotation.QuestionDefinitions = project.Questions;
                    }
                }
            return project;
        }
    }

    internal class ZillinExporter : IExporter
    {
        public bool ExportProject(StreamWriter stream, IProject project)
        {
            stream.Write(JsonConvert.SerializeObject(project, Formatting.Indented));
            return true;
        }
    }
}
