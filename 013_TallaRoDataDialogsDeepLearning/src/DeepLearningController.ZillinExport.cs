/*
 * Imports annotated images from a JSON project export and exports the current training model back
 * to that format. ZillinValidateInput checks the dialog's paths, loads the project through the
 * importer and, when existing settings are reused, checks that the data sets and tool names match
 * the model; it then fills dialog.DataSets. ZillinComputeValidClassesAndImages takes that loaded
 * project and groups every imported shape set by class name. It decides which classes, shapes and
 * images can be imported and writes HTML list items giving the reason for each skip.
 * ExportDataToZillin shows a dialog, builds a project from model.Elements, writes it as JSON and
 * can copy the image files beside it.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using BravaRex;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Path = System.IO.Path;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public partial class DeepLearningController : IDisposable
    {
        /// <summary>
        /// validClasses, validShapes and imagesToImport belong to the caller and are only appended
        /// to or pruned, never cleared. imagesToImport grows only when existing settings are not
        /// used. anyImagesValid becomes true once any entry of imagesToImport passes the disk
        /// checks.
        /// </summary>
        private void ZillinComputeValidClassesAndImages(IZillinImportDialog dialog, bool filterQuestions, TallaRo.Data.Dialogs.DeepLearning.Importers.IProject project,
            List<string> validClasses, List<ClassNameShapePair> validShapes, List<ImagePathPair> imagesToImport,
            out StringBuilder classesBuilder, out StringBuilder imagesBuilder, out bool anyImagesValid)
        {
            // Holds one pair per shape set per annotation, built from the image path, so an image
            // with three shape sets contributes three pairs.
            List<ClassNameShapePair> classShapeMapping = new List<ClassNameShapePair>();

            var directories = dialog.Directories;

            // Advances only for selected data sets, so directories must line up with the selected
            // sets in project order: if sets A, B and C have A and C selected, A uses
            // directories[0] and C uses directories[1].
            int directoryIndex = 0;
            string imagesDataDirectory = dialog.ImagesPath;

            foreach (var dataset in project.DataSets)
            {
                // Skipping here also skips directoryIndex++, which keeps the directory index
                // counting selected sets only.
                if (!dialog.SelectedDataSets.Contains(dataset.Name))
                    continue;

                foreach (var img in dataset.Images.OfType<ZillinImage>())
                {
                    string imgPath;
                    // When existing settings are reused, the path comes from the model element
                    // with the same file id, and an image with no such element is dropped along
                    // with all its shapes.
                    if (dialog.UseExistingSettings)
                    {
                        var elem = model.Elements.FirstOrDefault(e => e.ZillinFileId == img.ImageId);
                        if (elem == null)
                        {
                            continue;
                        }
                        imgPath = elem.FullPath;
                    }
                    else
                    {
                        // The same imgPath string goes into the ImagePathPair and into every
                        // ClassNameShapePair of this image, and the removals by path further down
                        // rely on that.
                        imgPath = Path.GetFullPath(Path.Combine(directories[directoryIndex].Path, img.Name));
                        imagesToImport.Add(new ImagePathPair(imgPath, img));
                    }

                    foreach (var annotation in img.Annotations)
                    {
                        foreach (var shape in annotation.ImportedShapesSets)
                        {
                            classShapeMapping.Add(new ClassNameShapePair(imgPath, shape));
                        }
                    }
                }
                ;

                directoryIndex++;
            }

            classesBuilder = new StringBuilder();
            // One list item is written per class name, whether the class is kept, filtered or
            // skipped.
            foreach (var @class in classShapeMapping.GroupBy(shape => shape.Shapes.ClassName))
            {
                string suffix = "";

                // Without a question selector, a reused project accepts only classes the model
                // already defines, and undefined ones are neither listed as valid nor added.
                if (!dialog.HasQuestionSelector && dialog.UseExistingSettings && !model.Classes.Any(c => c.Name == @class.Key))
                {
                    suffix = $" <span class='red'>({Translator.Tr("Skipped - class is not defined.")})</span>";
                    classesBuilder.AppendLine("<li>" + @class.Key + suffix + "</li>");
                    continue;
                }

                // One incompatible shape anywhere in the class rejects the whole class.
                if (!AllShapesAreCompatible(@class.Select(c => c.Shapes)))
                {
                    suffix = $" <span class='red'>({Translator.Tr("Skipped - tool is not compatible with current editor.")})</span>";
                    classesBuilder.AppendLine("<li>" + @class.Key + suffix + "</li>");
                    continue;
                }

                // Only classes holding a bool-compatible shape are subject to question selection,
                // and all others pass that filter.
                bool c_has_bool = @class.Any(c => c.Shapes.Shapes.Any(cs => cs.IsBoolCompatible()));
                

                if (dialog.HasQuestionSelector && c_has_bool)
                {
                    // This only sets the label, so a class marked "not selected" can still be
                    // added below when filterQuestions is false, and SkipPassFailPage suppresses
                    // the label without changing what is added.
                    if (dialog.SelectedQuestion != @class.Key && !dialog.SkipPassFailPage && !dialog.SkipPassFailPage)
                    {
                        suffix = $" <span class='red'>({Translator.Tr("Skipped - question not selected.")})</span>";
                    }
                }

                // A class is left out only when filterQuestions is true, a question is selected, a
                // selector exists and the class has bool shapes but a different name. With
                // "Status" selected, bool classes "Status" and "Scratch" leave only "Status".
                if (!filterQuestions
                    || string.IsNullOrEmpty(dialog.SelectedQuestion)
                    || !dialog.HasQuestionSelector
                    || (dialog.HasQuestionSelector
                        && (!c_has_bool || dialog.SelectedQuestion == @class.Key)))
                {
                    validClasses.Add(@class.Key);
                    // Every pair of the group is added, so validShapes keeps per-image entries for
                    // each shape set of the class.
                    validShapes.AddRange(@class.ToArray());
                }

                // Filtered classes reach this line too and are listed without a skip label unless
                // one was set above.
                classesBuilder.AppendLine("<li>" + @class.Key + suffix + "</li>");
            }
            ;

            imagesBuilder = new StringBuilder();
            anyImagesValid = false;
            foreach (var im in imagesToImport)
            {
                string suffix = "";
                string path = im.FullPath;
                // The relative path is used only for the displayed list.
                string relativePath = PathUtility.ToRelative(path, imagesDataDirectory);
                // A missing file removes that image's shapes from validShapes, while validClasses
                // keeps the class names already added.
                if (!dialog.UseExistingSettings && !File.Exists(path))
                {
                    suffix = $" <span class='red'>({Translator.Tr("Skipped - file not found")})</span>";
                    validShapes.RemoveAll(vs => vs.Name == path);
                }
                else
                {
                    bool imageIsSupported = true;
                    // Reused settings point at model elements already loaded, so no file check is
                    // made and the image counts as valid.
                    if (!dialog.UseExistingSettings)
                    {
                        try
                        {
                            // Only 8-bit unsigned pixel data is accepted, and the detected type is
                            // shown in the skip label.
                            var imageFormat = ImageHelpers.LoadImageSize(path);
                            if (imageFormat.Type != PlainType.UInt8)
                            {
                                imageIsSupported = false;
                                suffix = $" <span class='red'>({Translator.Tr("Skipped - unsupported image format")} {imageFormat.Type})</span>";
                                validShapes.RemoveAll(vs => vs.Name == path);
                            }
                        }
                        catch
                        {
                            // Any exception while reading the image size is reported as a
                            // corrupted image and its shapes are removed.
                            imageIsSupported = false;
                            suffix = $" <span class='red'>({Translator.Tr("Skipped - image is corrupted")})</span>";
                            validShapes.RemoveAll(vs => vs.Name == path);
                        }
                    }
                    if (imageIsSupported)
                    {
                        anyImagesValid = true;
                    }
                }
                // The image list is shown only for a new import, since imagesToImport is not
                // filled here when existing settings are reused.
                if (!dialog.UseExistingSettings)
                {
                    imagesBuilder.AppendLine("<li>" + relativePath + suffix + "</li>");
                }
            }
        }

        /// <summary>
        /// Returns true for an empty sequence, and otherwise checks each shape of each set with
        /// model.IsShapeCompatible.
        /// </summary>
        private bool AllShapesAreCompatible(IEnumerable<IShapesSet> classes)
        {
            return classes.All(shapesSet => shapesSet.Shapes.All(s => model.IsShapeCompatible(s)));
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, which shows an error box and
        /// returns false. project is assigned by the import even if a later check fails. On success
        /// dialog.DataSets is set, in both modes.
        /// </summary>
        private bool ZillinValidateInput(IZillinImportDialog dialog, IImporter importer, ref ZillinProject project)
        {
            if (!File.Exists(dialog.JsonPath))
            {
                ShowError(Translator.Tr("Invalid path to JSON file."), Translator.Tr("Select valid JSON file path and try again."));
                return false;
            }

            if (!dialog.UseExistingSettings)
            {
                // The images directory matters only for a new import, because reused settings take
                // paths from model elements.
                if (!Directory.Exists(dialog.ImagesPath))
                {
                    ShowError(Translator.Tr("Invalid path to images directory."), Translator.Tr("Select valid images source path and try again."));
                    return false;
                }
            }

            // The importer's result must be a ZillinProject or null, since the cast throws for any
            // other type.
            project = (ZillinProject)importer.ImportProject(dialog.JsonPath);
            if (project is null)
            {
                ShowError(Translator.Tr("Unable to import selected JSON file."),
                    Translator.Tr("Application was unable to load exported project from selected file. Select valid project file and try again."));
                return false;
            }

            if (project.DataSets is null || !project.DataSets.Any())
            {
                ShowError(Translator.Tr("Unable to import selected JSON file."), Translator.Tr("Provided JSON file contains no information about datasets. Select valid JSON file and try again."));
                return false;
            }
            // Names failing TrainingClass.IsClassNameValid are listed together so all of them can
            // be renamed at once.
            var invalidToolsNames = project.Tools.Select(t => t.Name).Where(n => !TrainingClass.IsClassNameValid(n)).ToList();
            if (invalidToolsNames.Any())
            {
                ShowError(Translator.Tr("Some tool names contains prohibited characters."),
                    Translator.Tr("Tool names must contain only alpha-numeric characters. Following tool names must be changed before importing:") + Environment.NewLine + Environment.NewLine +
                    string.Join(Environment.NewLine, invalidToolsNames));
                return false;
            }

            if (dialog.UseExistingSettings)
            {
                //check datasets and class names
                var projectImages = model.Elements.Select(i => i.ZillinFileId).ToList();
                // Ids are collected without filtering, so this check passes as soon as the model
                // has any element.
                if (!projectImages.Any())
                {
                    ShowError(Translator.Tr("Unable to update current project."), Translator.Tr("Cannot import data to existing project if data was not imported from Zillin."));
                    return false;
                }

                // A data set is compatible only if every one of its image ids is in the model. Ids
                // {1, 2} against model {1, 2, 3} pass, {1, 4} fails, and a set with no images
                // passes.
                var compatibleDataSets = project.DataSets.OfType<ZillinDataSet>()
                        .Select(ds => new { ds, images = ds.ZillinImages.Select(zi => zi.ImageId).ToList() })
                        .Where(ds => !ds.images.Except(projectImages).Any())
                        .ToList();

                if (!compatibleDataSets.Any())
                {
                    ShowError(Translator.Tr("Unable to update current project."), Translator.Tr("No matching data sets were found."));
                    return false;
                }

                // The data set choice is limited to compatible sets and locked against editing.
                dialog.DataSets = compatibleDataSets.Select(pair => pair.ds.Name);
                dialog.DataSetsReadonly = true;

                // Both name lists are sorted so order does not matter, but a duplicate name on one
                // side still makes them differ.
                string[] importedTools = project.Tools.Select(t => t.Name).OrderBy(t => t).ToArray();
                string[] currentTools = model.Classes.Select(c => c.Name).OrderBy(t => t).ToArray();

                // Unsupervised modes skip the tool comparison, matching the export, which writes a
                // question instead of tools for those modes.
                if (!importedTools.SequenceEqual(currentTools) && model.Mode != TrainingMode.Unsupervised && model.Mode != TrainingMode.Unsupervised2)
                {
                    ShowError(Translator.Tr("Unable to update current project."), Translator.Tr("Tools defined in JSON file differ from the classes defined in this project.") + Environment.NewLine + Environment.NewLine +
                                Translator.Tr("Expected classes:") + Environment.NewLine + string.Join(Environment.NewLine, importedTools) + Environment.NewLine + Environment.NewLine +
                                Translator.Tr("Found classes:") + Environment.NewLine + string.Join(Environment.NewLine, currentTools));
                    return false;
                }
            }

            if (!dialog.UseExistingSettings)
                dialog.DataSets = project.DataSets.Select(ds => ds.Name);

            return true;
        }

        /// <summary>
        /// Shows a modal error box with the editor's title and a hand icon.
        /// </summary>
        private void ShowError(string header, string message)
        {
            view.ShowMessageBox(new MessageBoxParameters
            {
                Title = Translator.Tr("Deep Learning Editor"),
                Header = header,
                Message = message,
                Icon = MessageBoxIcon.Hand,
            });
        }

        /// <summary>
        /// Nothing is exported unless the dialog returns OK, and the file is opened for navigation
        /// only when the export succeeded.
        /// </summary>
        private void ExportDataToZillin()
        {
            using (var dialog = view.CreateZillinExportDialog())
            {
                if (dialog.ShowDialog(view.Form) != DialogResult.OK)
                    return;

                if (ExportDataToZillin_Internal(dialog.FileName, dialog.DatasetName, dialog.ExportImages, dialog.AnnotatorName))
                {
                    if (dialog.NavigateToFile)
                    {
                        view.NavigateToFile(dialog.FileName);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the whole project in memory, writes it as JSON to path, then optionally copies
        /// images into a "datasets" folder next to it. Any write or copy error shows a message and
        /// returns false, leaving whatever was already written.
        /// </summary>
        public bool ExportDataToZillin_Internal(string path, string datasetName, bool exportImages, string annotatorName)
        {
            var exporter = new ZillinExporter();
            var project = new ZillinProject();
            project.ProjectName = datasetName;
            project.ExportDate = DateTime.Now;

            var dataset = new ZillinDataSet();
            dataset.Name = datasetName;

            //ADD TOOLS DEFINITIONS
            if (model.Mode != TrainingMode.Unsupervised & model.Mode != TrainingMode.Unsupervised2)
            {
                // Each model class becomes a used tool with its color and name, and the tool type
                // follows the training mode.
                foreach (var @class in model.Classes)
                {
                    var tool = new ZillinToolDefinition();
                    tool.Color = TallaRo.Colors.RGBColor.AsHTMLColor(@class.AsColor);
                    tool.Name = @class.Name;
                    tool.IsUsed = true;
                    // Modes without a case here leave tool.Type at its default.
                    switch (model.Mode)
                    {
                        case TrainingMode.PointLocalization:
                            tool.Type = "Point";
                            break;
                        case TrainingMode.Classification:
                        case TrainingMode.ObjectLocalization:
                            tool.Type = "RotatedRectangle";
                            break;
                        case TrainingMode.Supervised:
                        case TrainingMode.InstanceSegmentation:
                            tool.Type = "Brush";
                            break;
                    }

                    project.Tools.Add(tool);
                }
            }
            else
            {
                // Unsupervised modes export one required pass/fail question on image scope in
                // place of tools.
                var question = new ZillinQuestionDefinition();
                question.AnswerType = "StatusPassFail";
                question.Text = "Status";
                question.PossibleAnswers = new List<string> { "Pass", "Fail" };
                question.IsRequired = true;
                question.IsUsed = true;
                question.Scopes = new List<string> { "Image" };

                project.Questions.Add(question);
            }

            // Maps each element to the file name used both for its image entry and for its copied
            // file.
            var shortNames = new Dictionary<TrainingElement, string>();

            var elementFilenames = model.Elements.Select(e => e.FriendlyFileName).ToList();

            foreach (var element in model.Elements)
            {
                // A name shared case-insensitively, such as "a.png" and "A.PNG", gives count 2,
                // and both elements then use UniqueName.
                int count = elementFilenames.Count(e => e.Equals(element.FriendlyFileName, StringComparison.InvariantCultureIgnoreCase));
                var fileName = element.FriendlyFileName;
                if (count != 1)
                {
                    fileName = element.UniqueName;
                }
                shortNames[element] = fileName;
            }

            foreach (var element in model.Elements)
            {
                //ADD IMAGE DEFINITION
                var img = new ZillinImage();
                // This name must match the copy target built from shortNames further down, or the
                // JSON would name files that were never written.
                img.Name = shortNames[element];

                dataset.ZillinImages.Add(img);

                //ADD ANNOTATIONS
                var exported = new List<IAnnotation>();
                // Only ZillinAnnotation results are kept, and other annotation types from the
                // model are left out.
                model.ExportAnnotations(element, exported);

                // annotations is a deferred query over exported and is enumerated both by AddRange
                // and by the stamping loop.
                var annotations = exported.OfType<ZillinAnnotation>();
                img.ZillinAnnotations.AddRange(annotations);

                img.Set = MapTypeOfSet(element.TypeOfSet);

                foreach (var annotation in annotations)
                {
                    // Every exported annotation is stamped with the current time and the given
                    // author and marked for review.
                    annotation.AnnotationDate = DateTime.Now;
                    annotation.AnnotationsAuthor = annotatorName;
                    annotation.ReviewStatus = "ToReview";
                }
            }

            project.ZillinDataSets.Add(dataset);

            // The scheme version and filter type are fixed strings written into every export.
            project.ExportFileSchemeVersion = "1.3";
            project.DataFilterType = "all";
            try
            {
                // StreamWriter replaces any existing file at path, and errors opening or writing
                // it are caught below.
                using (var stream = new StreamWriter(path))
                {
                    exporter.ExportProject(stream, project);
                }
            }
            catch (Exception e)
            {
                var prm = new MessageBoxParameters();
                prm.Icon = MessageBoxIcon.Hand;
                prm.Header = Translator.Tr("Unable to export data due to error");
                prm.Message = e.Message;
                view.ShowMessageBox(prm);
                return false;
            }

            if (!exportImages)
                return true;

            // Images go into datasets/<set name> next to the JSON file.
            var directory = Path.Combine(Path.GetDirectoryName(path), "datasets");

            Directory.CreateDirectory(directory);
            var copied = new HashSet<string>();

            foreach (var element in model.Elements)
            {
                // Elements that carry a data set name are copied into that folder, while the JSON
                // lists all images under the single datasetName set.
                var dataSetName = element.ZillinDataSetName ?? datasetName;

                string exportDir = Path.Combine(directory, dataSetName);

                if (!Directory.Exists(exportDir))
                {
                    Directory.CreateDirectory(exportDir);
                }

                try
                {
                    // sourcePath is the copy destination inside exportDir, named from shortNames.
                    string sourcePath = Path.Combine(exportDir, shortNames[element]);
                    // Copying does not overwrite, so exporting again into the same folder fails at
                    // the first image that already exists. An extra element of an image shares its
                    // file, which this export has already written.
                    if (copied.Add(sourcePath))
                        File.Copy(element.FullPath, sourcePath);
                }
                catch (Exception e)
                {
                    // The first failed copy ends the export, and the JSON and earlier copies stay
                    // on disk.
                    var prm = new MessageBoxParameters();
                    prm.Icon = MessageBoxIcon.Hand;
                    prm.Header = Translator.Tr("Unable to export data due to error");
                    prm.Message = e.Message;
                    view.ShowMessageBox(prm);
                    return false;
                }
            }

            return true;
        }

        public bool ChangeLocationRequested { get; set; }

        public string RequestedVersionLoad { get; set; }

        public string RequestedNewModelLocation { get; set; }

        public string VersionToLoadOnStartup { get; set; }

        /// <summary>
        /// Same value as IsProjectChanged, exposed internally.
        /// </summary>
        internal bool ProjectModified => projectModified;

        public ISelectionManagerReadOnly SelectionManager => selectionManager;

        /// <summary>
        /// Null when the selection's current element is not a TrainingElement.
        /// </summary>
        public TrainingElement CurrentElement => selectionManager.CurrentElement as TrainingElement;

        /// <summary>
        /// Elements that are selected on the annotation editor gui.
        /// </summary>
        public IEnumerable<TrainingElement> SelectedElements => selectionManager.SelectedElements.OfType<TrainingElement>();

        /// <summary>
        /// Elements that pass the current filter on the annotation editor gui.
        /// </summary>
        public IEnumerable<TrainingElement> FilteredElements => selectionManager.FilteredElements.OfType<TrainingElement>();

        /// <summary>
        /// Uses the element list's own IndexOf on CurrentElement, which is null when nothing
        /// current is a TrainingElement.
        /// </summary>
        public int CurrentElementIndex => model.Elements.IndexOf(CurrentElement);

        internal TrainingStatus CurrentTrainingStatus => currentTrainingStatus;

        /// <summary>
        /// -1 when there is no current object, otherwise its position among its parent's objects.
        /// </summary>
        public int CurrentObjectIndex => currentObject == null ? -1 : currentObject.Parent.Objects.IndexOf(currentObject);

        /// <summary>
        /// Mirrors the enabled state of the automatic training helper.
        /// </summary>
        public bool IsAutomaticTrainingEnabled => automaticTraining.Enabled;

        public bool IsProjectChanged => projectModified;

        public bool SkipSelection { get; set; }

        internal bool TestMode { get; set; }

        internal IServerCommunication ServerListener { get; private set; }



    }
}
