/*
 * Keeps three lists of per-element object sets for a configuration whose training elements carry
 * objects of named classes: objects marked by the user, objects predicted by the model, and a
 * snapshot of the marked objects taken at the last training. Adding, removing or clearing elements
 * and classes updates these lists together, and class changes reset the stored average-precision
 * results. Before saving, ConvertReferencesToKeys turns element and class references into name
 * keys, and after loading ConvertKeysToReferences turns them back. Marked objects resolve against
 * Classes, while predicted and snapshot objects resolve against TrainedClasses. SaveTrainingData
 * stores trained classes and then takes the snapshot, and a finished solution recomputes overall,
 * test-set and per-element precision through abstract methods that subclasses supply.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ZENLEVIO.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [XmlRoot("Configuration")]
    public abstract class TrainingConfigWithObjects : TrainingConfig
    {
        /// <summary>
        /// Overall results over Elements. UpdateMeanAveragePrecision sets them, and
        /// CleanMeanAveragePrecision replaces them with empty results.
        /// </summary>
        public AveragePrecisionResults AveragePrecision { get; set; }

        /// <summary>
        /// Same as AveragePrecision, computed over TestElements instead.
        /// </summary>
        public AveragePrecisionResults TestAveragePrecision { get; set; }

        /// <summary>
        /// Aligned with Elements by position: AddNewObject, RemoveObject and
        /// ConvertReferencesToKeys reach an element's entry through its index in Elements.
        /// </summary>
        public List<TrainingElementObjects> ActualObjects { get; set; } = new List<TrainingElementObjects>();

        /// <summary>
        /// Model output per element. ConvertReferencesToKeys reaches entries by index, while other
        /// methods look them up by their Element.
        /// </summary>
        public List<TrainingElementObjects> PredictedObjects { get; set; } = new List<TrainingElementObjects>();

        /// <summary>
        /// Copy of ActualObjects made by CopyTrainedElementData, whose object classes point into
        /// TrainedClasses.
        /// </summary>
        public List<TrainingElementObjects> LastTrainedObjects { get; set; } = new List<TrainingElementObjects>();

        public override string AutomaticTrainingScore => Translator.Tr("Mean Average Precision") + " [%]";

        public override string AutomaticTrainingScoreDescription => Translator.Tr("Average precision of objects detection comparing to objects marked by user.");

        public override string NewClassNameTemplate => "ObjectClass";

        public abstract void ShowObjectInEditor(TrainingElement element, TrainingObject currentObject);
        public abstract void UpdateObject(TrainingElement element, TrainingObject @object, TrainingObjectData newData);

        protected override XmlDocument SerializeTrainingRequest()
        {
            return null;
        }

        public override void RenameClass(TrainingClass @class, string newName)
        {
            // Stored per-class results carry class names, so a rename resets them before the
            // current element's statistics are refreshed.
            base.RenameClass(@class, newName);
            CleanMeanAveragePrecision();
            Controller.UpdateCurrentElementStatistics();
        }

        public override void RemoveClass(TrainingClass _class)
        {
            // Objects of the removed class are dropped from the marked and predicted lists only;
            // LastTrainedObjects is left unchanged.
            base.RemoveClass(_class);
            foreach (var element in ActualObjects)
                element.Objects.RemoveAll(m => m.Class == _class);

            foreach (var element in PredictedObjects)
                element.Objects.RemoveAll(m => m.Class == _class);

            CleanMeanAveragePrecision();
        }

        protected override void AddElement(TrainingElement newElement)
        {
            base.AddElement(newElement);
            // Every added element gets one empty marked entry and one empty predicted entry, each
            // appended at the end of its list.
            var actual = new TrainingElementObjects()
            {
                Element = newElement,
            };
            ActualObjects.Add(actual);
            var predicted = new TrainingElementObjects
            {
                Element = newElement,
            };

            PredictedObjects.Add(predicted);
        }

        public override void RemoveElements(List<TrainingElement> elements)
        {
            // Entries are matched by their Element reference, and they are removed before
            // base.RemoveElements runs.
            ActualObjects.RemoveAll(m => elements.Contains(m.Element));
            PredictedObjects.RemoveAll(m => elements.Contains(m.Element));
            LastTrainedObjects.RemoveAll(m => elements.Contains(m.Element));
            base.RemoveElements(elements);
        }

        internal override void ConvertKeysToReferences()
        {
            base.ConvertKeysToReferences();
            // A predicted list whose length differs from Elements is thrown away and replaced by
            // one empty entry per element. For example, 5 elements with 3 saved entries give 5
            // empty entries.
            if (PredictedObjects.Count != Elements.Count)
            {
                PredictedObjects.Clear();
                for (int i = 0; i < Elements.Count; i++)
                    PredictedObjects.Add(new TrainingElementObjects());
            }

            // Marked entries are bound to elements by position, not by key. If fewer entries than
            // elements were saved, binding stops at the last saved entry.
            for (int i = 0; i < Elements.Count; i++)
            {
                if (i >= ActualObjects.Count)
                    break;
                ActualObjects[i].Element = Elements[i];
                foreach (var o in ActualObjects[i].Objects)
                {
                    // Marked objects look up their class name in Classes; an unknown name becomes
                    // TrainingClass.None.
                    o.Class = (from f in Classes where f.Name == o.ClassNameKey select f).FirstOrDefault() ?? TrainingClass.None;
                    o.Parent = ActualObjects[i];
                }
            }

            foreach (var predictedObject in PredictedObjects)
            {
                // Predicted entries are matched first by UniqueName and then by FileName. With
                // neither match, Element stays null.
                var element = (from e in Elements where e.UniqueName == predictedObject.ElementKey select e).FirstOrDefault();
                if (element == null)
                    element = (from e in Elements where e.FileName == predictedObject.ElementKey select e).FirstOrDefault();
                predictedObject.Element = element;
                foreach (var o in predictedObject.Objects)
                {
                    // Unlike marked objects, predicted objects resolve their class names against
                    // TrainedClasses.
                    o.Class = (from f in TrainedClasses where f.Name == o.ClassNameKey select f).FirstOrDefault() ?? TrainingClass.None;
                    o.Parent = predictedObject;
                }
            }

            foreach (var lastTrained in LastTrainedObjects)
            {
                // Uses the same UniqueName-then-FileName lookup as the predicted entries above.
                var element = (from e in Elements where e.UniqueName == lastTrained.ElementKey select e).FirstOrDefault();
                if (element == null)
                    element = (from e in Elements where e.FileName == lastTrained.ElementKey select e).FirstOrDefault();
                lastTrained.Element = element;
                foreach (var obj in lastTrained.Objects)
                {
                    // As with the other lists, an unmatched class name falls back to
                    // TrainingClass.None.
                    obj.Class = (from f in TrainedClasses where f.Name == obj.ClassNameKey select f).FirstOrDefault() ?? TrainingClass.None;
                    obj.Parent = lastTrained;
                }
            }
        }

        protected override void ConvertReferencesToKeys()
        {
            base.ConvertReferencesToKeys();
            // Both lists are indexed by element position, so each must hold at least as many
            // entries as Elements. Keys are written from the current element and class references.
            for (int i = 0; i < Elements.Count; i++)
            {
                PredictedObjects[i].ElementKey = Elements[i].UniqueName;
                ActualObjects[i].ElementKey = Elements[i].UniqueName;
                foreach (var o in ActualObjects[i].Objects)
                    o.ClassNameKey = o.Class.Name;

                foreach (var o in PredictedObjects[i].Objects)
                    o.ClassNameKey = o.Class.Name;
            }

            foreach (var lastTrained in LastTrainedObjects)
            {
                lastTrained.ElementKey = lastTrained.Element.UniqueName;
                foreach (var o in lastTrained.Objects)
                    o.ClassNameKey = o.Class.Name;
            }
        }

        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            if (!base.CheckTrainingPreconditions(ref problematicElement))
                return false;

            // Training needs at least one defined class.
            if (!Classes.Any())
            {
                Controller.ReportPreconditionProblem(Translator.Tr("No classes defined"),
                    Translator.Tr("At least one class is needed."));
                return false;
            }

            // Only objects on training-set elements are counted, grouped by class reference.
            var countsForClass = ActualObjects
                .Where(i => i.Element.TypeOfSet == TypeOfSet.Training)
                .SelectMany(m => m.Objects)
                .GroupBy(g => g.Class)
                .ToDictionary(g => g.Key, g => g);
            foreach (var _class in Classes)
            {
                IGrouping<TrainingClass, TrainingObject> group;
                // Each class needs at least two marked instances. A class with no objects has no
                // group and fails as well.
                if (!countsForClass.TryGetValue(_class, out group) || group.Count() < 2)
                {
                    Controller.ReportPreconditionProblem(Translator.Tr("Not enough instances of class"),
                        Translator.Tr("Class '{0}' needs at least two instances defined on the training images.", _class.Name));
                    return false;
                }
            }

            // The first training element with no marked objects is handed back through
            // problematicElement.
            problematicElement = ActualObjects.Where(i => i.Element.TypeOfSet == TypeOfSet.Training)
                .FirstOrDefault(m => !m.Objects.Any())?.Element;
            // With automatic training enabled, an unmarked image does not block training.
            // Otherwise the user is asked, and Cancel returns false.
            if (problematicElement != null && !Controller.IsAutomaticTrainingEnabled)
            {
                var parameters = new MessageBoxParameters
                {
                    Header = Translator.Tr("Are you sure to continue with unmarked image?"),
                    Message = Translator.Tr("No objects were specified on image {0}.",
                        problematicElement.FriendlyFileName),
                    Buttons = System.Windows.Forms.MessageBoxButtons.OKCancel,
                    Icon = System.Windows.Forms.MessageBoxIcon.Warning,
                    CustomOKText = Translator.Tr("C&ontinue")
                };
                return Controller.ShowMessageBox(parameters) == System.Windows.Forms.DialogResult.OK;
            }

            return true;
        }

        public void RemoveObject(TrainingElement element, TrainingObject @object)
        {
            if (element == null || @object == null)
                return;
            // A null element or object does nothing. Otherwise the element's index in Elements
            // selects its ActualObjects entry.
            var elementIndex = Elements.IndexOf(element);
            ActualObjects[elementIndex].Objects.Remove(@object);
        }

        public override void CreateDefaultData()
        {
            // A new configuration starts with a single class named from the template plus 1, so
            // "ObjectClass1", using the first suggested color.
            var firstClass = new TrainingClass(NewClassNameTemplate + "1", TrainingClass.SuggestedColors[0], false);
            Classes.Add(firstClass);
        }

        public override void ResetAllStatistics()
        {
            base.ResetAllStatistics();
            // Precision results are reset and all predicted objects are disposed and removed.
            // Marked and snapshot objects stay.
            CleanMeanAveragePrecision();
            foreach (var pred in PredictedObjects)
            {
                foreach (var o in pred.Objects)
                    o.Dispose();
                pred.Objects.Clear();
            }
        }


        protected void CopyTrainedElementData()
        {
            // Objects of the previous snapshot are disposed before the list is cleared.
            foreach (var lastTrained in LastTrainedObjects)
            {
                foreach (var o in lastTrained.Objects)
                    o.Dispose();
            }
            LastTrainedObjects.Clear();
            foreach (var actual in ActualObjects)
            {
                var newTrainedForElement = new TrainingElementObjects()
                {
                    Element = actual.Element,
                };
                foreach (var actualObject in actual.Objects)
                {
                    // Each clone is moved onto the trained class with the same name. First throws
                    // when no such class exists, so trained classes must be stored before this
                    // runs, as SaveTrainingData does.
                    var clone = actualObject.Clone();
                    clone.Parent = newTrainedForElement;
                    clone.Class = TrainedClasses.First(c => c.Name == actualObject.Class.Name);
                    newTrainedForElement.Objects.Add(clone);
                }
                LastTrainedObjects.Add(newTrainedForElement);
            }
        }

        protected void CleanMeanAveragePrecision()
        {
            // Results are replaced with empty instances, not null, so their mean has no value and
            // their per-class list is null.
            AveragePrecision = new AveragePrecisionResults();
            TestAveragePrecision = new AveragePrecisionResults();
            foreach (var trainingElementObjects in ActualObjects)
            {
                trainingElementObjects.MeanAveragePrecision = new AveragePrecisionResults();
            }
            foreach (var lastTrainedObject in LastTrainedObjects)
            {
                lastTrainedObject.MeanAveragePrecision = new AveragePrecisionResults();
            }
        }

        internal override void AutoMarkElement(TrainingElement selectedElement, AutoMarkingOptions options)
        {
            // Auto-marking copies the element's predictions into its marked objects; options is
            // not read here.
            SetPredictedObjectsAsActualObjects(selectedElement);
        }

        protected void SetPredictedObjectsAsActualObjects(TrainingElement selectedElement)
        {
            // Nothing changes unless the element has both a marked entry and a predicted entry.
            var actualElement = ActualObjects.FirstOrDefault(ao => ao.Element == selectedElement);
            if (actualElement == null)
                return;
            var predictedElement = PredictedObjects.FirstOrDefault(p => p.Element == selectedElement);
            if (predictedElement == null)
                return;
            // Existing marked objects are disposed and replaced by the copies made below.
            foreach (var o in actualElement.Objects)
                o.Dispose();
            actualElement.Objects.Clear();
            foreach (var obj in predictedElement.Objects)
            {
                var clone = obj.Clone();
                // A clone is moved onto the current class with the same name. If no such class
                // exists, for example one renamed since training, the clone is dropped.
                var _class = Classes.FirstOrDefault(c => c.Name == obj.Class.Name);
                if (_class != null)
                {
                    clone.Class = _class;
                    actualElement.Objects.Add(clone);
                }
            }
        }

        protected override TrainingResultsBase CreateTrainingResult()
        {
            return new TrainingConfigWithObjectsResults();
        }

        public override TrainingResultsBase ExportResults()
        {
            var result = (TrainingConfigWithObjectsResults)base.ExportResults();
            // Means are multiplied by 100 for percent, so 0.82 becomes 82. A missing result or
            // mean stays null.
            result.MeanAveragePrecision = AveragePrecision?.MeanAveragePrecision * 100;
            result.TestMeanAveragePrecision = TestAveragePrecision?.MeanAveragePrecision * 100;
            return result;
        }

        public override void ClearAnnotations(TrainingElement image)
        {
            // The image's objects are disposed and cleared in all three lists.
            foreach (var actual in ActualObjects.Where(e => e.Element == image))
            {
                foreach (var o in actual.Objects)
                    o.Dispose();
                actual.Objects.Clear();
            }

            foreach (var lastTrained in LastTrainedObjects.Where(e => e.Element == image))
            {
                foreach (var o in lastTrained.Objects)
                    o.Dispose();
                lastTrained.Objects.Clear();
            }

            foreach (var predicted in PredictedObjects.Where(e => e.Element == image))
            {
                foreach (var o in predicted.Objects)
                    o.Dispose();
                predicted.Objects.Clear();
            }
        }

        public TrainingObject AddNewObject(TrainingElement element, TrainingClass @class, TrainingObjectData data)
        {
            if (element == null || @class == null)
                return null;
            // A null element or class returns null without adding anything. Otherwise the
            // element's index selects both the parent entry and the list the object joins.
            var elementIndex = Elements.IndexOf(element);
            var actual = CreateNewObject();
            actual.Class = @class;
            actual.Parent = ActualObjects[elementIndex];
            actual.InitFromTrainingObjectData(data);
            ActualObjects[elementIndex].Objects.Add(actual);
            return actual;
        }

        protected abstract TrainingObject CreateNewObject();

        public override float? ComputeScore(Func<TrainingElement, bool> filter)
        {
            // The filter is ignored. The score is the overall mean in percent, or null when no
            // mean exists.
            if (AveragePrecision?.MeanAveragePrecision == null)
                return null;
            return (float)AveragePrecision.MeanAveragePrecision.Value * 100;
        }

        /// <summary>
        /// Called once for Elements and once for TestElements.
        /// </summary>
        protected abstract AveragePrecisionResults ComputeOverallMeanAveragePrecision(IEnumerable<TrainingElement> elements);

        /// <summary>
        /// UpdateMeanAveragePrecision calls this for many elements in parallel, so implementations
        /// face concurrent calls.
        /// </summary>
        protected abstract void ComputeMeanAveragePrecision(TrainingElement element);

        protected virtual void UpdateMeanAveragePrecision()
        {
            AveragePrecision = ComputeOverallMeanAveragePrecision(Elements);
            TestAveragePrecision = ComputeOverallMeanAveragePrecision(TestElements);
            // Per-element results are computed concurrently, after both overall results.
            System.Threading.Tasks.Parallel.ForEach(Elements, e =>
            {
                ComputeMeanAveragePrecision(e);
            });
        }

        public override void PostTrainingSolutionFinished()
        {
            UpdateMeanAveragePrecision();
        }

        public override void SolutionFinished(List<TrainingElement> elements)
        {
            UpdateMeanAveragePrecision();
        }

        public override void SaveTrainingData()
        {
            // Trained classes are stored first because CopyTrainedElementData looks up each
            // clone's class in TrainedClasses.
            StoreTrainedClasses();
            CopyTrainedElementData();
        }

        public override void InitFilters()
        {
            base.InitFilters();
            // Matches elements that have a marked entry with no objects. Elements without an entry
            // never match.
            elementFilters.Add(new ElementFilter(Translator.Tr("No object added"), "noa", (element) =>
            {
                if (ActualObjects == null)
                    return false;
                var actualObjects = ActualObjects.FirstOrDefault(ao => ao.Element == element);
                if (actualObjects == null)
                    return false;
                return !actualObjects.Objects.Any();
            }));

            // Same test on predicted objects: images where the model found nothing.
            elementFilters.Add(new ElementFilter(Translator.Tr("No object found"), "nof", (element) =>
            {
                if (PredictedObjects == null)
                    return false;
                var predictedObjects = PredictedObjects.FirstOrDefault(ao => ao.Element == element);
                if (predictedObjects == null)
                    return false;
                return !predictedObjects.Objects.Any();
            }));
        }
    }
}
