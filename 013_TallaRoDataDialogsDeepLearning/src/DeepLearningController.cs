/*
 * Runs a wizard that imports a Zillin JSON project into the current training config.
 * ImportDataFromZillin attaches a handler to each wizard step of a dialog created by the view.
 * Those handlers share the loaded project and three result lists through closures, and the summary
 * step fills those lists. After OK, ZillinImport adds the classes, turns grouped shapes into image
 * elements that carry Zillin metadata, and adds images that have no annotations. Helper methods
 * turn dataset names into directory names, map set types to and from strings, and build the HTML
 * summary that decides whether import can proceed without a warning.
 */
#region Using directives

using BravaRex.Amr;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;

using TallaRo.DeepLearning.Communication;
using TallaRo.DeepLearning.Communication.Debug;


using ZENLEVIO.Forms;

using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using ZENLEVIO.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

#endregion Using directives

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public partial class DeepLearningController : IDisposable
    {
        private Func<IElement, bool> currentFilter;
        private bool thumbnailLoaderDisabled;
        /// <summary>
        /// Training config that receives the imported classes, annotations and additional data; its
        /// runtime type decides whether the question step is offered.
        /// </summary>
        protected TrainingConfig model;
        private readonly IDeepLearningPluginView view;
        private SynchronizationContext context;
        private TrainingStatus currentTrainingStatus;
        private DeserializationResults postDeserializationState;
        private IServiceHelper serviceHelper;
        private readonly SelectionManager selectionManager;
        private ThumbnailManager.BackgroundThumbnailLoader thumbnailsLoader;
        private bool eventsSuppressed;
        private ITrainingProgressForm progressForm;
        private bool resumeTrainingRequested;
        private bool projectModified;
        private TrainingObject currentObject;
        private IWin32Window ownerWindow;
        private AsyncImageSaver imageSaverService;
        private ObtainedModelInformation modelDetailsFromService;
        private Communication.WelcomeMessage welcomeMessage;
        private Windows.AutoControlWindow.IAutoControlWindow automaticControlWindow;
        private DebugConsole console;

        /// <summary>
        /// Shows the import wizard, optionally preset to jsonPath, and imports only when the dialog
        /// ends with OK. Any exception from creating the dialog, running it or importing is caught
        /// at the end and shown as an import error.
        /// </summary>
        private void ImportDataFromZillin(String jsonPath)
        {
            try
            {
                using (var dialog = view.CreateZillinImportDialog())
                {
                    // Created once and passed to the step 1 validation each time that step is
                    // checked.
                    var importer = ImporterFactory.Create(ImporterType.Zillin);

                    // A null or empty path leaves the dialog's own JSON path untouched.
                    if (!String.IsNullOrEmpty(jsonPath))
                    {
                        dialog.JsonPath = jsonPath;
                    }

                    // Set through ref by ZillinValidateInput in step 1; every later handler reads
                    // it, so they rely on step 1 having succeeded first.
                    ZillinProject project = null;

                    // Filled by ZillinGenerateReport as its canFinish flag, then passed negated as
                    // hasErrors, so a summary with problems leads to a confirmation prompt before
                    // importing.
                    var isOk = false;

                    // Filled by the summary step and read after OK; the report clears them first,
                    // so revisiting the summary does not duplicate entries.
                    var validClasses = new List<String>();
                    var validShapes = new List<ClassNameShapePair>();
                    var imagesToImport = new List<ImagePathPair>();

                    // The PASS/FAIL question step only applies to unsupervised configs.
                    dialog.HasQuestionSelector = model is UnsupervisedTrainingConfig;

                    dialog.ValidateStep1_Paths += arg =>
                    {
                        arg.Value = ZillinValidateInput(dialog, importer, ref project);
                    };

                    dialog.ValidateStep2_Datasets += arg =>
                    {
                        arg.Value = ZillinValidateDataSets(dialog);
                    };

                    // Proposes one directory per selected dataset under ImagesPath, named after
                    // the sanitized dataset name and paired with the original name. For example,
                    // dataset "Line/1" maps to ImagesPath\Line_1. Existing settings keep the
                    // directories as they are.
                    dialog.InitStep3_Directories += () =>
                    {
                        if (dialog.UseExistingSettings)
                        {
                            return;
                        }

                        var directories = new List<DirectoryClassPair>();

                        foreach (var selectedDataSet in dialog.SelectedDataSets)
                        {
                            var sanatizedDataSetName = SanitizeDatasetName(selectedDataSet);
                            var directoryClassPair = new DirectoryClassPair(
                                Path.GetFullPath(Path.Combine(dialog.ImagesPath, sanatizedDataSetName)), selectedDataSet);
                            directories.Add(directoryClassPair);
                        }

                        dialog.Directories = directories;
                    };

                    // Returns a status text for one directory. It gives "Missing" when the folder
                    // is absent, "Found x/y" when only some images exist, and "OK" otherwise. For
                    // example, 8 of 10 files present gives "Found 8/10". A dataset with no images
                    // counts 0 of 0, which gives "OK".
                    dialog.ValidateStep3_DirectorySelected += (path, dataSetName) =>
                    {
                        if (!Directory.Exists(path))
                        {
                            return "Missing";
                        }
                        // Images from every dataset with this name are counted together.
                        var dataSetImages = project.DataSets.Where(ds => ds.Name == dataSetName).SelectMany(i => i.Images).ToList();

                        var foundCount = dataSetImages.Count(i =>
                        {
                            // A name that makes Path.Combine or File.Exists throw counts as not
                            // found instead of stopping the count.
                            try
                            {
                                return File.Exists(Path.Combine(path, i.Name));
                            }
                            catch (Exception)
                            {
                                return false;
                            }
                        });

                        if (foundCount != dataSetImages.Count)
                        {
                            return Translator.Tr(@"Found {0}/{1}", foundCount, dataSetImages.Count);
                        }

                        return @"OK";
                    };

                    // When a question is needed, the question list is built on leaving step 3.
                    // This fails only if no question exists and the user declines to continue
                    // without PASS/FAIL annotations.
                    dialog.ValidateStep3_Directories += new ValidateResult(arg =>
                    {
                        if (dialog.HasQuestionSelector && !dialog.SkipPassFailPage)
                        {
                            arg.Value = ZillinFillQuestionsCombo(dialog, project);
                        }
                        else
                        {
                            arg.Value = true;
                        }
                    });

                    // The list is built again on entering step 4, unless the PASS/FAIL page has
                    // been skipped.
                    dialog.InitStep4_QuestionSelector += () =>
                    {
                        if (!dialog.SkipPassFailPage)
                        {
                            ZillinFillQuestionsCombo(dialog, project);
                        }
                    };

                    // Step 4 passes without checks when there is no selector or the page is
                    // skipped; otherwise a question must be chosen.
                    dialog.ValidateStep4_QuestionSelector += arg =>
                    {
                        if (!dialog.HasQuestionSelector || dialog.SkipPassFailPage)
                        {
                            arg.Value = true;
                        }
                        else
                        {
                            arg.Value = ZillinValidateQuestion(dialog, project);
                        }
                    };

                    // A failure while building the summary closes the wizard, clears isOk and
                    // shows the same error as the outer handler.
                    dialog.InitSummary += () =>
                    {
                        try
                        {
                            ZillinGenerateReport(dialog, project, ref isOk, validClasses, validShapes, imagesToImport);
                        }
                        catch (Exception e)
                        {
                            dialog.Close();
                            isOk = false;
                            view.ShowMessageBox(new MessageBoxParameters
                            {
                                Icon = MessageBoxIcon.Error,
                                Details = e.Message,
                                Header = Translator.Tr(@"Unable to import from JSON file"),
                                Message =
                                    Translator.Tr(@"Please check if provided file format is valid.")
                            });
                        }
                    };

                    // With existing settings the wizard can always finish; otherwise at least one
                    // image must have been collected.
                    dialog.CanFinish += arg =>
                    {
                        if (dialog.UseExistingSettings)
                        {
                            arg.Value = true;
                        }
                        else
                        {
                            arg.Value = imagesToImport.Any();
                        }
                    };

                    if (dialog.ShowDialog(view.Form) == DialogResult.OK)
                    {
                        // dialog.SelectedQuestion may be the "(none)" placeholder when the
                        // PASS/FAIL page was skipped.
                        ZillinImport(project, validClasses, validShapes, imagesToImport, dialog.UseExistingSettings, !isOk, dialog.SelectedQuestion);
                    }
                }
            }
            catch (Exception e)
            {
                view.ShowMessageBox(new MessageBoxParameters
                {
                    Icon = MessageBoxIcon.Error,
                    Details = e.Message,
                    Header = Translator.Tr(@"Unable to import from JSON file"),
                    Message =
                        Translator.Tr(@"Please check if provided file format is valid.")
                });
            }
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with '_', so the length stays the
        /// same; a null name throws from Select.
        /// </summary>
        private String SanitizeDatasetName(string name)
        {
            var invalidChars = new HashSet<Char>(Path.GetInvalidFileNameChars());

            return new String(name.Select(ch => invalidChars.Contains(ch) ? '_' : ch).ToArray());
        }
        /// <summary>
        /// Fills the question choices. It returns false only when no usable question exists and the
        /// user answers No. With existing settings on an unsupervised config, only the previously
        /// imported question is offered.
        /// </summary>
        private bool ZillinFillQuestionsCombo(IZillinImportDialog dialog, IProject project)
        {
            if (!dialog.HasQuestionSelector)
            {
                return true;
            }

            if (dialog.UseExistingSettings)
            {
                if (model is UnsupervisedTrainingConfig trainingConfig)
                {
                    dialog.AvailableQuestions = new List<String> { trainingConfig.ZillinImportedQuestion };
                    return true;
                }
            }

            var validClasses = new List<String>();
            var allImages = new List<ImagePathPair>();
            var validShapes = new List<ClassNameShapePair>();
            // Only the valid shapes are needed here; the other outputs are discarded.
            StringBuilder _, foundShapes;
            bool __;
            // The false argument makes this a computation pass, unlike the report pass in
            // ZillinGenerateReport.
            ZillinComputeValidClassesAndImages(dialog, false, project, validClasses, validShapes, allImages, out _,
                out foundShapes, out __);

            // A class name is kept only if one of its shapes is a bool-compatible
            // ZillinBoolQuestion. Names are sorted by that question's Priority, highest first,
            // before duplicates are removed.
            var questions = validShapes
                .Select(s => new
                {
                    name = s.Shapes.ClassName,
                    shape = s.Shapes.Shapes.OfType<ZillinBoolQuestion>().FirstOrDefault(shape => shape.IsBoolCompatible())
                })
                .Where(s => s.shape != null)
                .OrderByDescending(s => s.shape.Priority)
                .Select(q => q.name)
                .Distinct().ToList();

            // With no question, the user may continue without PASS/FAIL; Yes marks the page as
            // skipped, anything else blocks the step.
            if (!questions.Any())
            {
                var result = view.ShowMessageBox(new MessageBoxParameters
                {
                    Title = Translator.Tr(@"Deep Learning Editor"),
                    Header = Translator.Tr(@"Unable to find questions in datasets."),
                    Message = Translator.Tr(@"Selected JSON file does not contain any question which can be used to determine images with defects. Do you want to continue without PASS/FAIL annotations?"),
                    Icon = MessageBoxIcon.Error,
                    Buttons = MessageBoxButtons.YesNo
                });

                if (result != DialogResult.Yes)
                {
                    return false;
                }

                dialog.SkipPassFailPage = true;
            }

            // A skipped page gets the "(none)" placeholder as its only, selected choice and is
            // disabled.
            if (dialog.SkipPassFailPage)
            {
                dialog.AvailableQuestions = new List<String>() { "(none)" };
                dialog.DisableQuestionPage = true;
                dialog.SelectedQuestion = "(none)";
                return true;
            }

            dialog.AvailableQuestions = questions;

            return true;
        }

        /// <summary>
        /// Blocks the dataset step with an error message when no dataset is selected.
        /// </summary>
        private bool ZillinValidateDataSets(IZillinImportDialog dialog)
        {
            if (!dialog.SelectedDataSets.Any())
            {
                view.ShowMessageBox(new MessageBoxParameters
                {
                    Title = Translator.Tr(@"Deep Learning Editor"),
                    Header = Translator.Tr(@"No data sets selected."),
                    Message =
                        Translator.Tr(
                            @"Select at least one data set to continue."),
                    Icon = MessageBoxIcon.Error
                });

                return false;
            }

            return true;
        }
        private bool ZillinValidateQuestion(IZillinImportDialog dialog, IProject project)
        {
            if (String.IsNullOrEmpty(dialog.SelectedQuestion))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies the collected import data to the model and returns false only when the user
        /// declines to import a project with errors. New classes are added only when existing
        /// settings are not reused. Each image's shapes become annotated elements, and images
        /// without valid shapes are added as plain elements if their files exist.
        /// </summary>
        private bool ZillinImport(IProject project, List<String> validClasses, List<ClassNameShapePair> validShapes,
            List<ImagePathPair> allImages, bool useExisting, bool hasErrors, String selectedQuestion)
        {
            List<IImageWithElementData> imagesToAdd;

            if (hasErrors)
            {
                var result = ShowMessageBox(new MessageBoxParameters
                {
                    Header = Translator.Tr(@"Do you want to import project with errors?"),
                    Message = Translator.Tr(@"Project which you re trying to import contains errors or not all data can be loaded. Do you want to try to load all compatible data?"),
                    Buttons = MessageBoxButtons.YesNo,
                    Icon = MessageBoxIcon.Warning,
                });

                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }

            if (!useExisting)
            {
                var distinctClasses = validClasses.Distinct().ToList();
                // Colors are taken per entry of distinctClasses, so both lists line up; a class
                // missing from the schema gets a null color.
                var colorsForClasses = distinctClasses.Select(vc => project.Schema.FirstOrDefault(s => s.Name == vc)?.Color).ToList();

                model.ImportClassesFromZillin(distinctClasses, colorsForClasses);
            }

            // Groups shapes by image name, so each image calls ImportAnnotations once with all its
            // shapes.
            var annotationGroups = validShapes.GroupBy(vs => vs.Name).ToList();

            imagesToAdd = new List<IImageWithElementData>();

            // Starts from all images and removes each annotated one, leaving only images without
            // valid shapes for the loop below. The group key is compared with FullPath.
            var renamingList = allImages.ToList();

            foreach (var annotationGroup in annotationGroups)
            {
                var fileName = annotationGroup.Key;
                var shapes = annotationGroup.Select(pair => pair.Shapes).ToList();

                var newImages = model.ImportAnnotations(shapes, fileName);

                renamingList.RemoveAll(ip => ip.FullPath == fileName);

                if (shapes.Any())
                {
                    // The first shape's parent image supplies the Zillin metadata for every
                    // element returned for this group.
                    var sampleZillin =
                        ((ZillinShapesSet) shapes[0]).ParentAnnotation.ParentImage;

                    // assign metadata from Zillin
                    foreach (var commonElementData in newImages.OfType<CommonElementData>())
                    {
                        AssignZillinMetadata(commonElementData, sampleZillin);
                    }
                }

                imagesToAdd.AddRange(newImages);
            }

            // Leftover images whose files are not on disk are skipped without notice.
            foreach (var renaming in renamingList)
            {
                if (File.Exists(renaming.FullPath))
                {
                    var image = new ImageWithClassAndRoi(renaming.FullPath);
                    var zillin = (ZillinImage)renaming.Image;

                    AssignZillinMetadata(image, zillin);

                    imagesToAdd.Add(image);
                }
            }


            if (!useExisting)
            {
                // For a new setup, all elements are added and the first model class becomes
                // current, matching view index 0; with no valid classes, the class selection stays
                // as it was.
                AddImages(imagesToAdd, false);

                if (validClasses.Any())
                {
                    //select first class
                    model.ChangeClass(model.Classes.First().Name);
                    view.UpdateClasses(0);
                }
            }
            else
            {
                // With existing settings, the current view is refreshed before annotations are
                // merged into the existing elements.
                if (model.Elements.Any())
                {
                    UpdateCurrentElementStatistics();
                    UpdateCurrentView();
                }

                ImportAnnotations(imagesToAdd);
            }

            // Runs in both branches and receives the chosen question, which can be the "(none)"
            // placeholder.
            model.ImportAdditionalData(project, selectedQuestion);

            return true;
        }

        /// <summary>
        /// Copies the set type and the dataset, image and storage identifiers, so each element
        /// keeps a link to its source in the Zillin project.
        /// </summary>
        private static void AssignZillinMetadata(CommonElementData data, ZillinImage image)
        {
            data.TypeOfSet = MapTypeOfSet(image.Set);
            data.ZillinDataSetName = image.ParentDataSet.Name;
            data.ZillinDataSetId = image.ParentDataSet.Id;
            data.ZillinFileName = image.Name;
            data.ZillinImageId = image.ImageId;
            data.FileStorageId = image.FileStorageId;
        }

        /// <summary>
        /// Comparison ignores case; the names MapTypeOfSet writes map back to their sets, while
        /// empty or unknown values map to NotSet.
        /// </summary>
        private static TypeOfSet? MapTypeOfSet(String type)
        {
            // Every path returns a value, so the nullable result is never null here.
            if (String.IsNullOrEmpty(type))
            {
                return TypeOfSet.NotSet;
            }
            if (type.Equals("train", StringComparison.InvariantCultureIgnoreCase))
            {
                return TypeOfSet.Training;
            }
            if (type.Equals("validation", StringComparison.InvariantCultureIgnoreCase))
            {
                return TypeOfSet.Validation;
            }
            if (type.Equals("test", StringComparison.InvariantCultureIgnoreCase))
            {
                return TypeOfSet.Test;
            }
            if (type.Equals("notset", StringComparison.InvariantCultureIgnoreCase))
            {
                return TypeOfSet.NotSet;
            }
            // For example, "TRAIN" matches "train" and gives Training, while "training" matches no
            // name and gives NotSet.
            return TypeOfSet.NotSet;
        }

        /// <summary>
        /// Reverse mapping; null and NotSet both give "NotSet", which is read back as NotSet.
        /// </summary>
        private static String MapTypeOfSet(TypeOfSet? typeOfSet)
        {
            // Round trip: Training gives "Train", which the string overload reads back as Training
            // because case is ignored.
            if (typeOfSet.HasValue)
            {
                switch (typeOfSet.Value)
                {
                    case TypeOfSet.Training: return "Train";
                    case TypeOfSet.Validation: return "Validation";
                    case TypeOfSet.Test: return "Test";
                }
            }

            return "NotSet";
        }

        /// <summary>
        /// Rebuilds the result lists and the HTML summary for the selected datasets. It returns
        /// false, leaving canFinish unchanged, when none are selected. canFinish becomes false only
        /// for a new setup that lacks classes, images or shapes; the wizard's own finish check
        /// still depends only on the collected images.
        /// </summary>
        private bool ZillinGenerateReport(IZillinImportDialog dialog, IProject project, ref bool canFinish, List<String> validClasses,
            List<ClassNameShapePair> validShapes, List<ImagePathPair> allImages)
        {
            // Clearing first keeps the lists correct when the summary page is shown again.
            validClasses.Clear();
            validShapes.Clear();
            allImages.Clear();

            if (!dialog.SelectedDataSets.Any())
            {
                return false;
            }

            // Reset on every pass so a later, valid selection clears an earlier failure.
            canFinish = true;

            StringBuilder foundClasses;
            StringBuilder foundShapes;
            bool foundAnyValidImage;
            // The true argument makes this the report pass, which also fills the class and image
            // HTML fragments.
            ZillinComputeValidClassesAndImages(dialog, true, project, validClasses, validShapes, allImages, out foundClasses,
                out foundShapes, out foundAnyValidImage);

            var html = new StringBuilder();

            html.AppendLine(@"<body>");
            html.AppendLine(@"<h1>" + Translator.Tr(@"Summary") + @"</h1>");
            html.AppendLine();

            if (!validClasses.Any())
            {
                html.AppendLine(@"<p><span class='red'>" + Translator.Tr(@"Unable to import data because JSON file contains no compatible classes.") + @" </span></p>");
            }

            // Missing images are only an error for a new setup, because existing settings import
            // annotations into elements that already exist.
            if (!foundAnyValidImage && !dialog.UseExistingSettings)
            {
                html.AppendLine(@"<p><span class='red'>" + Translator.Tr(@"Unable to import data because no images were found in selected directory.") + @" </span></p>");
            }

            if (!validShapes.Any())
            {
                html.AppendLine(@"<p><span class='red'>" + Translator.Tr(@"Unable to import data because contains no valid shapes to import.</span></p> "));
            }

            // With existing settings the red messages still appear, but canFinish stays true.
            if (!dialog.UseExistingSettings)
            {
                if (!validClasses.Any() || !foundAnyValidImage || !validShapes.Any())
                {
                    html.AppendLine(@"<br />");
                    canFinish = false;
                }
            }

            html.AppendLine(@"<h2>" + Translator.Tr(@"Classes to import") + @":</h2>");

            html.AppendLine(@"<ul>");
            html.Append(foundClasses);
            html.AppendLine(@"</ul>");

            // The images section is left out when no shape line was produced; the classes section
            // always appears, even when empty.
            if (foundShapes.Length != 0)
            {
                html.AppendLine();
                html.AppendLine(@"<h2>" + Translator.Tr(@"Images to load") + @":</h2>");

                html.AppendLine(@"<ul>");
                html.Append(foundShapes);
                html.AppendLine(@"</ul>");
            }

            html.AppendLine(@"</body>");

            // Turns the single-quoted attributes such as class='red' into double-quoted ones; any
            // apostrophe in translated text or in names is converted as well.
            dialog.Summary = html.ToString().Replace(@"'", @"""");

            return true;
        }
    }
}
