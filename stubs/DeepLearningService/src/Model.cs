// Stand-in for the training service (see Program.cs): the "model" is a set of per-class intensity
// statistics learned from the samples sent; inference scores an image against them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using Locomotive.CommunicationProtocol;

namespace DeepLearningService
{
    /// <summary>What one class was seen to be: pixel intensities, background, object sizes and counts.</summary>
    internal class ClassStats
    {
        public double Count, Sum, SumSq, BgCount, BgSum, Objects, Width, Height, Samples;
        public double Mean => Count > 0 ? Sum / Count : 0;
        public double Std => Count > 0 ? Math.Sqrt(Math.Max(0, SumSq / Count - Mean * Mean)) : 0;

        /// <summary>1 at the class mean, falling off with the distance in class deviations.</summary>
        public double Fit(double value) => Math.Exp(-(value - Mean) * (value - Mean) / (2 * Std * Std + 25));

        public double[] Values
        {
            get => new[] { Count, Sum, SumSq, BgCount, BgSum, Objects, Width, Height, Samples };
            set => (Count, Sum, SumSq, BgCount, BgSum, Objects, Width, Height, Samples) = (value[0], value[1], value[2], value[3], value[4], value[5], value[6], value[7], value[8]);
        }
    }

    /// <summary>One annotation of a sample as the statistics see it: its class and the pixels it covers.</summary>
    internal class Observation
    {
        public string Class;
        public List<float> Values = new List<float>();
        public List<float> Background = new List<float>();
        public int Objects;
        public double Width, Height;
        public double Mean => Values.Count > 0 ? Values.Average() : 0;
    }

    internal class Model
    {
        private const int IterationPauseMs = 100;

        /// <summary>
        /// The settings the client sends in other units than it shows, with the factor that turns the
        /// sent value back into the shown one: percents sent as fractions, minutes sent as seconds.
        /// </summary>
        private static readonly Dictionary<string, double> ShownUnits = new Dictionary<string, double>
        {
            ["aug.scale.min"] = 100, ["aug.scale.max"] = 100, ["aug.brightness"] = 100, ["aug.contrast"] = 100,
            ["adv.maxjig"] = 100, ["adv.tilestride"] = 100, ["stop.training_time_s"] = 1 / 60.0,
        };

        public static readonly ModelType[] Supported = { ModelType.FeatureDetection, ModelType.AnomalyDetection, ModelType.ObjectClassification, ModelType.InstanceSegmentation, ModelType.PointLocation, ModelType.ObjectLocation };

        public ModelType Type;
        public string Flavour = "";
        public readonly MapField<string, ConfigValue> Config = new MapField<string, ConfigValue>();
        public readonly Dictionary<string, AnnotatedSample> Samples = new Dictionary<string, AnnotatedSample>();
        public readonly Dictionary<string, SampleSet> Sets = new Dictionary<string, SampleSet>();
        public readonly Dictionary<string, int> Thresholds = new Dictionary<string, int>();
        private Dictionary<string, ClassStats> stats = new Dictionary<string, ClassStats>();
        private ByteString metadata = ByteString.Empty;
        private readonly Dictionary<string, List<Observation>> observed = new Dictionary<string, List<Observation>>();

        // Training state
        public bool Training, StopRequested;
        private List<string> trainIds, validationIds;
        private Dictionary<string, ClassStats> accumulated;
        private int iteration, iterations, batch, batches, batchSize;
        private Stopwatch clock;
        private long iterationEndMs;
        private long trainingTimeMs;
        private DateTime? trainingEnd;
        private ProgressTrainIteration lastIteration;

        public void RemoveSamples(IEnumerable<string> ids)
        {
            foreach (var id in ids)
            {
                Samples.Remove(id);
                Sets.Remove(id);
                observed.Remove(id);
            }
        }

        public void Clear()
        {
            stats = new Dictionary<string, ClassStats>();
            Thresholds.Clear();
            metadata = ByteString.Empty;
            lastIteration = null;
            trainingEnd = null;
            trainingTimeMs = 0;
        }

        public void Assign(IEnumerable<string> train, IEnumerable<string> validation)
        {
            Sets.Clear();
            foreach (var id in train)
                Sets[id] = SampleSet.Train;
            foreach (var id in validation)
                Sets[id] = SampleSet.Validation;
        }

        public IEnumerable<string> IdsOf(SampleSet set) => Samples.Keys.Where(id => Sets.TryGetValue(id, out var s) && s == set);

        /// <summary>Puts the given number of samples into validation, taking the classes in turn, and the rest into training.</summary>
        public void AutoAssign(int validationCount)
        {
            var byClass = Samples.Values.GroupBy(s => s.Annotations.Select(a => a.ClassName?.Name).FirstOrDefault() ?? "")
                .Select(g => new Queue<string>(g.Select(s => s.Sample.Id).Reverse())).ToList();
            var validation = new List<string>();
            while (validation.Count < Math.Min(validationCount, Samples.Count) && byClass.Any(q => q.Count > 0))
                foreach (var q in byClass.Where(q => q.Count > 0))
                    if (validation.Count < validationCount)
                        validation.Add(q.Dequeue());
            Assign(Samples.Keys.Except(validation), validation);
        }

        #region Training

        public void StartTraining()
        {
            trainIds = IdsOf(SampleSet.Train).ToList();
            validationIds = IdsOf(SampleSet.Validation).ToList();
            if (trainIds.Count == 0 && Sets.Count == 0)
                trainIds = Samples.Keys.ToList();
            if (trainIds.Count == 0)
                throw new InvalidOperationException("No training samples.");
            iterations = (int)Math.Max(1, Math.Min(1000, Int("iterations", 3)));
            batchSize = (int)Math.Max(1, Int("adv.batch_size", 1));
            batches = (trainIds.Count + batchSize - 1) / batchSize;
            iteration = batch = 0;
            accumulated = new Dictionary<string, ClassStats>();
            clock = Stopwatch.StartNew();
            StopRequested = false;
            Training = true;
        }

        private long Int(string key, long def) => Config.TryGetValue(key, out var v) && v.ConfigValueOneofCase == ConfigValue.ConfigValueOneofOneofCase.ConfigInt && v.ConfigInt > 0 ? v.ConfigInt : def;

        /// <summary>Does one batch of the running training and returns the progress it reports.</summary>
        public List<ServerMessage> TrainStep()
        {
            var progress = new List<ServerMessage>();
            if (iteration == 0 && batch == 0)
                progress.Add(new ServerMessage { ProgressTrainInitialized = new ProgressTrainInitialized { NumBatchesPerIteration = batches, TrainingSetCoveredPerIteration = 1 } });

            long limit = Int("stop.training_time_s", 0);
            if (StopRequested || (limit > 0 && clock.Elapsed.TotalSeconds > limit))
            {
                Finish(progress, StopRequested ? TrainingStopReason.Interrupted : TrainingStopReason.ElapsedTime);
                return progress;
            }

            // An iteration starts a pause after the last one, as a real service takes far longer: the
            // client sends a request (a stop) only once the progress has paused for 50 ms.
            if (batch == 0 && iteration > 0 && clock.ElapsedMilliseconds - iterationEndMs < IterationPauseMs)
                return progress;

            var ids = trainIds.Skip(batch * batchSize).Take(batchSize).ToList();
            var fits = new List<double>();
            foreach (var id in ids)
            {
                foreach (var o in Observe(id))
                {
                    Add(accumulated, o);
                    fits.Add(Get(stats.Count > 0 ? stats : accumulated, o.Class)?.Fit(o.Mean) ?? 0);
                }
            }
            batch++;
            progress.Add(new ServerMessage { ProgressTrainBatch = new ProgressTrainBatch { Iteration = iteration + 1, NumIterations = iterations, Batch = batch, NumBatchesPerIteration = batches, Loss = 1 - (fits.Count > 0 ? fits.Average() : 0) } });

            if (batch == batches)
            {
                stats = accumulated;
                accumulated = new Dictionary<string, ClassStats>();
                double train = Metric(trainIds), validation = validationIds.Count > 0 ? Metric(validationIds) : train;
                lastIteration = new ProgressTrainIteration { Iteration = iteration + 1, NumIterations = iterations, Loss = 1 - train, TrainMetric = train, ValidationMetric = validation, SelectBestValid = true };
                progress.Add(new ServerMessage { ProgressTrainIteration = lastIteration });
                iteration++;
                batch = 0;
                iterationEndMs = clock.ElapsedMilliseconds;
                if (iteration == iterations)
                    Finish(progress, TrainingStopReason.IterationCount);
            }
            return progress;
        }

        private void Finish(List<ServerMessage> progress, TrainingStopReason reason)
        {
            if (stats.Count == 0)
                stats = accumulated;
            progress.Add(new ServerMessage { ProgressTrainFinalization = new ProgressTrainFinalization { PercentDone = 0 } });
            // Post-processing: a heatmap threshold halfway between the heat of a class's pixels and
            // that of its background.
            Thresholds.Clear();
            foreach (var c in stats.Where(c => c.Value.BgCount > 0))
            {
                var seen = trainIds.SelectMany(Observe).Where(o => o.Class == c.Key).ToList();
                double inside = seen.SelectMany(o => o.Values).Average(v => c.Value.Fit(v)), outside = seen.SelectMany(o => o.Background).DefaultIfEmpty(0).Average(v => c.Value.Fit(v));
                Thresholds[c.Key] = (int)Math.Round(255 * (inside + outside) / 2);
            }
            progress.Add(new ServerMessage { ProgressTrainFinalization = new ProgressTrainFinalization { PercentDone = 100 } });
            progress.Add(new ServerMessage { ProgressTrainFinished = new ProgressTrainFinished { FinishReason = reason } });
            trainingTimeMs = clock.ElapsedMilliseconds;
            trainingEnd = DateTime.UtcNow;
            Training = false;
        }

        private static ClassStats Get(Dictionary<string, ClassStats> from, string cls) => from.TryGetValue(cls, out var s) ? s : null;

        private static void Add(Dictionary<string, ClassStats> to, Observation o)
        {
            if (!to.TryGetValue(o.Class, out var s))
                to[o.Class] = s = new ClassStats();
            s.Samples++;
            s.Objects += o.Objects;
            s.Width += o.Width;
            s.Height += o.Height;
            foreach (var v in o.Values)
            {
                s.Count++;
                s.Sum += v;
                s.SumSq += v * v;
            }
            s.BgCount += o.Background.Count;
            s.BgSum += o.Background.Sum();
        }

        /// <summary>Classification: share of samples whose nearest class is their own; otherwise how well the samples fit their classes.</summary>
        private double Metric(List<string> ids)
        {
            var observations = ids.SelectMany(Observe).ToList();
            if (observations.Count == 0)
                return 0;
            if (Type == ModelType.ObjectClassification)
                return observations.Count(o => Confidences(o.Mean).OrderByDescending(c => c.Value).First().Key == o.Class) / (double)observations.Count;
            return observations.Average(o => Get(stats, o.Class)?.Fit(o.Mean) ?? 0);
        }

        /// <summary>The observations of a sample, read once and kept while the sample stays.</summary>
        private List<Observation> Observe(string id)
        {
            if (observed.TryGetValue(id, out var list))
                return list;
            var sample = Samples[id];
            var image = GrayImage.Load(sample.Sample);
            var roi = image.Mask(sample.Sample.Roi);
            list = new List<Observation>();
            var annotations = sample.Annotations.Count > 0 ? sample.Annotations.ToList() : new List<Annotation> { new Annotation { ClassName = new ClassName { Name = "good" } } };
            foreach (var a in annotations)
            {
                var o = new Observation { Class = a.ClassName?.Name ?? a.Name, Objects = 1 };
                switch (a.AnnotationOneofCase)
                {
                    case Annotation.AnnotationOneofOneofCase.Uri:
                        var mask = GrayImage.Load(a.Uri);
                        for (int i = 0; i < image.Pixels.Length; i++)
                            if (roi[i])
                                (i < mask.Pixels.Length && mask.Pixels[i] > 0 ? o.Values : o.Background).Add(image.Pixels[i]);
                        break;
                    case Annotation.AnnotationOneofOneofCase.Point2DArray:
                        o.Objects = a.Point2DArray.Points.Count;
                        foreach (var p in a.Point2DArray.Points)
                            o.Values.Add((float)image.MeanAround(p.X, p.Y, 1));
                        break;
                    case Annotation.AnnotationOneofOneofCase.Rectangle2DArray:
                        o.Objects = a.Rectangle2DArray.Rectangles.Count;
                        foreach (var r in a.Rectangle2DArray.Rectangles)
                        {
                            var inside = image.Mask(new Roi { Rectangle2D = r });
                            o.Values.AddRange(image.Pixels.Where((v, i) => inside[i]));
                            o.Width += r.Width;
                            o.Height += r.Height;
                        }
                        break;
                    default:
                        o.Values.AddRange(image.Pixels.Where((v, i) => roi[i]));
                        break;
                }
                list.Add(o);
            }
            return observed[id] = list;
        }

        #endregion

        #region Inference

        /// <summary>Class confidences: inverse distances of the mean intensity to each class mean, summing to 1.</summary>
        private Dictionary<string, double> Confidences(double mean)
        {
            var weights = stats.ToDictionary(c => c.Key, c => 1 / (1 + Math.Abs(mean - c.Value.Mean)));
            double total = weights.Values.Sum();
            return weights.ToDictionary(w => w.Key, w => w.Value / total);
        }

        public List<Annotation> Infer(Sample sample, RepeatedField<InferParameter> parameters)
        {
            if (stats.Count == 0)
                throw new InvalidOperationException("No model trained or loaded.");
            var image = GrayImage.Load(sample);
            var roi = image.Mask(sample.Roi);
            double mean = image.Pixels.Where((v, i) => roi[i]).DefaultIfEmpty(0).Average();
            var result = new List<Annotation>();
            switch (Type)
            {
                case ModelType.ObjectClassification:
                    var confidences = Confidences(mean);
                    foreach (var c in confidences)
                        result.Add(Named("confidence", c.Key, new DoubleArray { DoubleArray_ = { c.Value } }));
                    if (parameters.FirstOrDefault(p => p.Name == "create_relevance_heatmap")?.ParamBool ?? false)
                    {
                        var best = confidences.OrderByDescending(c => c.Value).First().Key;
                        result.Add(Heatmap(image, roi, stats[best], best));
                    }
                    break;
                case ModelType.AnomalyDetection:
                    var good = stats.TryGetValue("good", out var g) ? g : stats.Values.First();
                    var score = Named("score", "", new DoubleArray { DoubleArray_ = { 1 - good.Fit(mean) } });
                    result.Add(score);
                    var heat = Heatmap(image, roi, good, "");
                    // Anomalies are what does not fit: the heatmap is turned round.
                    heat.Tensor.Data = ByteString.CopyFrom(heat.Tensor.Data.Select((b, i) => roi[i] ? (byte)(255 - b) : (byte)0).ToArray());
                    result.Add(heat);
                    break;
                case ModelType.FeatureDetection:
                    foreach (var c in stats)
                        result.Add(Heatmap(image, roi, c.Value, c.Key));
                    break;
                case ModelType.PointLocation:
                    foreach (var c in stats)
                    {
                        var points = new ScorePoint2DArray();
                        int count = (int)Math.Max(1, Math.Round(c.Value.Objects / Math.Max(1, c.Value.Samples)));
                        foreach (var f in image.Best(roi, 3, 3, count, v => c.Value.Fit(v)))
                            points.Points.Add(new ScorePoint2D { X = f.X + 1.5, Y = f.Y + 1.5, Score = f.Score });
                        result.Add(Named("points", c.Key, points));
                    }
                    break;
                default:
                    foreach (var c in stats)
                    {
                        int count = (int)Math.Max(1, Math.Round(c.Value.Objects / Math.Max(1, c.Value.Samples)));
                        int w = (int)Math.Max(1, c.Value.Width / Math.Max(1, c.Value.Objects)), h = (int)Math.Max(1, c.Value.Height / Math.Max(1, c.Value.Objects));
                        var found = image.Best(roi, w, h, count, v => c.Value.Fit(v)).ToList();
                        result.Add(Named("scores", c.Key, new DoubleArray { DoubleArray_ = { found.Select(f => f.Score) } }));
                        result.Add(Named("rectangles", c.Key, new Rectangle2DArray { Rectangles = { found.Select(f => new Rectangle2D { Origin = new Point2D { X = f.X, Y = f.Y }, Width = w, Height = h }) } }));
                    }
                    break;
            }
            return result;
        }

        private static Annotation Named(string name, string cls, IMessage value)
        {
            var a = new Annotation { Name = name, ClassName = new ClassName { Name = cls } };
            switch (value)
            {
                case DoubleArray d: a.DoubleArray = d; break;
                case ScorePoint2DArray p: a.ScorePoint2DArray = p; break;
                case Rectangle2DArray r: a.Rectangle2DArray = r; break;
                case Tensor t: a.Tensor = t; break;
            }
            return a;
        }

        /// <summary>
        /// An 8-bit image, height by width, of how well each pixel of the region fits the class, as a
        /// numpy array (the client hands the tensor's bytes to its numpy parser).
        /// </summary>
        private static Annotation Heatmap(GrayImage image, bool[] roi, ClassStats cls, string name)
        {
            var data = image.Pixels.Select((v, i) => roi[i] ? (byte)Math.Round(255 * cls.Fit(v)) : (byte)0).ToArray();
            string header = $"{{'descr': '|u1', 'fortran_order': False, 'shape': ({image.Height}, {image.Width}), }}";
            header = header.PadRight((header.Length + 11) / 16 * 16 + 5) + "\n";
            var npy = new byte[] { 0x93, (byte)'N', (byte)'U', (byte)'M', (byte)'P', (byte)'Y', 1, 0, (byte)header.Length, (byte)(header.Length >> 8) }
                .Concat(System.Text.Encoding.ASCII.GetBytes(header)).Concat(data).ToArray();
            var tensor = new Tensor { Ordering = Tensor.Types.Ordering.Nhwc, Dtype = Tensor.Types.DataType.Uint8, Data = ByteString.CopyFrom(npy), Shape = { image.Height, image.Width } };
            return Named("heatmap", name, tensor);
        }

        public CommonInferResult InferResult(Sample sample, RepeatedField<InferParameter> parameters, RepeatedField<Annotation> expected)
        {
            var result = new CommonInferResult();
            result.Annotations.AddRange(Infer(sample, parameters));
            foreach (var c in stats)
                result.ClassesStats[c.Key] = new PerClassInferStat { PerclassStat = { new InferStat { Name = "mean", Type = InferStatType.TestInferStats, StatValue = new StatValue { StatDouble = c.Value.Mean } } } };
            if (expected != null && Type == ModelType.ObjectClassification)
            {
                var predicted = result.Annotations.Where(a => a.Name == "confidence").OrderByDescending(a => a.DoubleArray.DoubleArray_[0]).First().ClassName.Name;
                result.GeneralStats.Add(new InferStat { Name = "correct", Type = InferStatType.TestInferStats, StatValue = new StatValue { StatBool = expected.Any(a => a.ClassName?.Name == predicted) } });
            }
            return result;
        }

        #endregion

        #region Description, statistics and files

        public static Dictionary<string, ConfigSchemaValue> Schema() => new Dictionary<string, ConfigSchemaValue>
        {
            ["iterations"] = new ConfigSchemaValue { ConfigInt = new ConfigSchemaInt { Def = 3, Min = 1, Max = 1000, Step = 1 } },
            ["adv.batch_size"] = new ConfigSchemaValue { ConfigInt = new ConfigSchemaInt { Def = 1, Min = 1, Max = 256, Step = 1 } },
            ["stop.training_time_s"] = new ConfigSchemaValue { ConfigInt = new ConfigSchemaInt { Def = 0, Min = 0, Max = 86400, Step = 1, IsOptional = true } },
        };

        /// <summary>
        /// The configuration sent, in the units the client shows (its model details compare them with
        /// its own settings), and what the model learned: its classes and their mean intensities.
        /// </summary>
        public Dictionary<string, ConfigValue> DescribeConfig()
        {
            var result = Config.ToDictionary(c => c.Key, c => Shown(c.Key, c.Value));
            result["model_type"] = new ConfigValue { ConfigString = Type.ToString() };
            result["model_flavour"] = new ConfigValue { ConfigString = Flavour };
            result["samples"] = new ConfigValue { ConfigInt = Samples.Count };
            foreach (var c in stats)
                result["mean." + c.Key] = new ConfigValue { ConfigDouble = c.Value.Mean };
            return result;
        }

        private static ConfigValue Shown(string key, ConfigValue value)
        {
            // The client reads numbers and text: a flag goes as the text it shows.
            if (value.ConfigValueOneofCase == ConfigValue.ConfigValueOneofOneofCase.ConfigBool)
                return new ConfigValue { ConfigString = value.ConfigBool.ToString() };
            if (!ShownUnits.TryGetValue(key, out var factor))
                return value;
            switch (value.ConfigValueOneofCase)
            {
                case ConfigValue.ConfigValueOneofOneofCase.ConfigDouble:
                    return new ConfigValue { ConfigDouble = Math.Round(value.ConfigDouble * factor, 6) };
                case ConfigValue.ConfigValueOneofOneofCase.ConfigInt:
                    return new ConfigValue { ConfigInt = (long)Math.Round(value.ConfigInt * factor) };
                default:
                    return value;
            }
        }

        public List<PostprocessingParam> PostprocessingParams() => Thresholds
            .Select(t => new PostprocessingParam { Id = new PostprocessingId { ClassName = t.Key, ParamName = "threshold" }, Param = new ConfigValue { ConfigInt = t.Value } }).ToList();

        public ResponseGetTrainStats TrainStats()
        {
            var r = new ResponseGetTrainStats { TrainingTimeMs = trainingTimeMs, LastIteration = lastIteration };
            // The client reads the timestamp's seconds as a Windows file time.
            if (trainingEnd.HasValue)
                r.TrainingEndTime = new Timestamp { Seconds = trainingEnd.Value.ToFileTimeUtc() };
            var all = Samples.Keys.Where(id => Sets.ContainsKey(id) || trainIds?.Contains(id) == true).ToList();
            var validation = validationIds ?? new List<string>();
            switch (Type)
            {
                case ModelType.ObjectClassification:
                    r.ClassifyObjectTrainStats = new ClassifyObjectTrainStats
                    {
                        ValidationConfusionMatrix = Confusion(validation), TrainAndValidConfusionMatrix = Confusion(all),
                        Accuracy = (float)Metric(all), AccuracyValid = (float)Metric(validation),
                    };
                    break;
                case ModelType.AnomalyDetection:
                    r.DetectAnomaliesTrainStats = new DetectAnomaliesTrainStats { Accuracy = (float)Metric(all), Score = (float)Metric(validation) };
                    break;
                case ModelType.FeatureDetection:
                    r.FeatureDetectionTrainStats = new FeatureDetectionTrainStats();
                    foreach (var c in stats)
                    {
                        r.FeatureDetectionTrainStats.ValidationPerclass[c.Key] = new FeatureDetectionSingleStat { F1 = ClassMetric(validation, c.Key) };
                        r.FeatureDetectionTrainStats.TrainAndValidPerclass[c.Key] = new FeatureDetectionSingleStat { F1 = ClassMetric(all, c.Key) };
                    }
                    break;
                case ModelType.PointLocation:
                    r.LocatePointsTrainStats = new LocatePointsTrainStats { ValidationPerclass = new LocatePointsSampleStats { MAP = (float)Metric(validation) }, TrainAndValidPerclass = new LocatePointsSampleStats { MAP = (float)Metric(all) } };
                    foreach (var c in stats)
                    {
                        r.LocatePointsTrainStats.ValidationPerclass.PerclassStats[c.Key] = new LocatePointsSingleStat { AP = (float)ClassMetric(validation, c.Key) };
                        r.LocatePointsTrainStats.TrainAndValidPerclass.PerclassStats[c.Key] = new LocatePointsSingleStat { AP = (float)ClassMetric(all, c.Key) };
                    }
                    break;
                default:
                    r.LocateObjectsTrainStats = new LocateObjectsTrainStats { ValidationPerclass = new LocateObjectsSampleStats(), TrainAndValidPerclass = new LocateObjectsSampleStats() };
                    foreach (var c in stats)
                    {
                        r.LocateObjectsTrainStats.ValidationPerclass.PerclassStats[c.Key] = new LocateObjectsSingleStat { F1 = (float)ClassMetric(validation, c.Key) };
                        r.LocateObjectsTrainStats.TrainAndValidPerclass.PerclassStats[c.Key] = new LocateObjectsSingleStat { F1 = (float)ClassMetric(all, c.Key) };
                    }
                    break;
            }
            return r;
        }

        private double ClassMetric(List<string> ids, string cls)
        {
            var fits = ids.SelectMany(Observe).Where(o => o.Class == cls).Select(o => stats[cls].Fit(o.Mean)).ToList();
            return fits.Count > 0 ? fits.Average() : 0;
        }

        /// <summary>Rows: the annotated class, columns: the predicted one, in class order.</summary>
        private Int2DArray Confusion(List<string> ids)
        {
            var classes = stats.Keys.ToList();
            var rows = classes.Select(c => new long[classes.Count]).ToList();
            foreach (var o in ids.SelectMany(Observe).Where(o => stats.ContainsKey(o.Class)))
                rows[classes.IndexOf(o.Class)][classes.IndexOf(Confidences(o.Mean).OrderByDescending(c => c.Value).First().Key)]++;
            var result = new Int2DArray();
            result.Int2DArray_.AddRange(rows.Select(r => new IntArray { IntArray_ = { r } }));
            return result;
        }

        /// <summary>The model file: a protocol Config holding the type, the metadata, the settings it was trained with and every class's statistics.</summary>
        public byte[] Save(ByteString newMetadata)
        {
            if (!newMetadata.IsEmpty)
                metadata = newMetadata;
            var file = new Locomotive.CommunicationProtocol.Config();
            file.Map["type"] = new ConfigValue { ConfigInt = (int)Type };
            file.Map["flavour"] = new ConfigValue { ConfigString = Flavour };
            file.Map["metadata"] = new ConfigValue { ConfigString = metadata.ToBase64() };
            foreach (var c in stats)
                file.Map["class:" + c.Key] = new ConfigValue { ConfigString = string.Join(" ", c.Value.Values.Select(v => v.ToString("R", System.Globalization.CultureInfo.InvariantCulture))) };
            foreach (var t in Thresholds)
                file.Map["threshold:" + t.Key] = new ConfigValue { ConfigInt = t.Value };
            foreach (var c in Config)
                file.Map["config:" + c.Key] = c.Value;
            file.Map["training_time_ms"] = new ConfigValue { ConfigInt = trainingTimeMs };
            if (trainingEnd.HasValue)
                file.Map["training_end"] = new ConfigValue { ConfigInt = trainingEnd.Value.Ticks };
            if (lastIteration != null)
                file.Map["last_iteration"] = new ConfigValue { ConfigString = lastIteration.ToByteString().ToBase64() };
            return file.ToByteArray();
        }

        public ByteString Load(byte[] bytes)
        {
            var file = Locomotive.CommunicationProtocol.Config.Parser.ParseFrom(bytes);
            Clear();
            Type = (ModelType)file.Map["type"].ConfigInt;
            Flavour = file.Map["flavour"].ConfigString;
            metadata = ByteString.FromBase64(file.Map["metadata"].ConfigString);
            foreach (var e in file.Map.Where(e => e.Key.StartsWith("class:")))
                stats[e.Key.Substring(6)] = new ClassStats { Values = e.Value.ConfigString.Split(' ').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray() };
            foreach (var e in file.Map.Where(e => e.Key.StartsWith("threshold:")))
                Thresholds[e.Key.Substring(10)] = (int)e.Value.ConfigInt;
            foreach (var e in file.Map.Where(e => e.Key.StartsWith("config:")))
                Config[e.Key.Substring(7)] = e.Value;
            trainingTimeMs = file.Map.TryGetValue("training_time_ms", out var time) ? time.ConfigInt : 0;
            if (file.Map.TryGetValue("training_end", out var end))
                trainingEnd = new DateTime(end.ConfigInt, DateTimeKind.Utc);
            if (file.Map.TryGetValue("last_iteration", out var last))
                lastIteration = ProgressTrainIteration.Parser.ParseFrom(ByteString.FromBase64(last.ConfigString));
            return metadata;
        }

        #endregion
    }
}
