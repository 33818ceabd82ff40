/*
 * Converts a serialized sample set and its training config into an add-samples protocol message.
 * Each sample that is kept becomes an annotated sample with an image URI, an id, a region of
 * interest and one protocol annotation per sample annotation. The result is stored on the
 * inherited Message.
 */
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using Locomotive.CommunicationProtocol;
using Locomotive.CommunicationProtocol.Extensions;
using System;
using System.Linq;
using Point2D = Locomotive.CommunicationProtocol.Point2D;
using Rectangle2D = Locomotive.CommunicationProtocol.Rectangle2D;

namespace TallaRo.DeepLearning.Communication.Requests
{
    internal class AddSamplesRequest : BaseProtoRequest
    {
        public AddSamplesRequest(SerializedSampleSet samples, TrainingConfig model)
        {
            var addSamples = new CommandAddSamples();

            foreach (var sample in samples)
            {
                // Skip test samples - don't need them to train
                if (sample.Set == TypeOfSet.Test)
                    continue;

                // For unsupervised configs only, a Normal sample with any annotation whose class
                // lowercases to "bad" is left out; a null class never matches.
                if (model is UnsupervisedBaseTrainingConfig && sample.Set == TypeOfSet.Normal)
                {
                    // this is a (not very smart but very quick) hack to exclude any sample with at least one tag named "bad" in the training set for anomaldet
                    // 'bad' defines an anomalous sample and it should not go into training set
                    if (sample.Annotations.Any(a => a.Class?.ToLower() == "bad"))
                        continue;
                }


                var samplen = new Locomotive.CommunicationProtocol.AnnotatedSample();
                samplen.Sample = new Locomotive.CommunicationProtocol.Sample();
                samplen.Sample.Uri = sample.Image.ToUri();
                samplen.Sample.Id = sample.Id;
                samplen.Sample.Roi = new Locomotive.CommunicationProtocol.Roi();

                // A rectangle ROI is copied field by field; any other shape is rendered at the
                // image size into a region, converted, and the region is then disposed.
                if (sample.Roi.CurrentType == RoiShape.Type.Rectangle)
                {
                    Locomotive.CommunicationProtocol.Rectangle2D r2d = new Locomotive.CommunicationProtocol.Rectangle2D();
                    r2d.Angle = sample.Roi.Rectangle.Angle;
                    r2d.Width = sample.Roi.Rectangle.Width;
                    r2d.Height = sample.Roi.Rectangle.Height;
                    r2d.Origin = new Locomotive.CommunicationProtocol.Point2D();
                    r2d.Origin.X = sample.Roi.Rectangle.X;
                    r2d.Origin.Y = sample.Roi.Rectangle.Y;
                    samplen.Sample.Roi.Rectangle2D = r2d;
                }
                else
                {
                    using (BravaRex.Region r = new BravaRex.Region())
                    {
                        sample.Roi.Render(sample.ImageWidth, sample.ImageHeight, r);
                        samplen.Sample.Roi.Region = r.ToLocomotive();
                    }
                }

                for (int i = 0; i < sample.Annotations.Count; i++)
                {
                    AnnotationBase annotation = sample.Annotations[i].Annotation;
                    Locomotive.CommunicationProtocol.Annotation protoAnnotation = new Locomotive.CommunicationProtocol.Annotation();
                    // Only the fields matching the annotation's type are filled; an annotation of
                    // any other type is still sent, carrying only the class name set below.
                    if (annotation is ImageMaskAnnotation imgMaskAnnotation)
                    {
                        protoAnnotation.Uri = imgMaskAnnotation.ImageFile.ToUri();
                        protoAnnotation.Name = sample.Annotations[i].Class;
                    }
                    else if (annotation is PointsAnnotation pointsAnnotation)
                    {

                        protoAnnotation.Point2DArray = new Locomotive.CommunicationProtocol.Point2DArray();

                        foreach (BravaRex.Location p in pointsAnnotation.Points)
                        {
                            Locomotive.CommunicationProtocol.Point2D p2d = new Point2D();
                            p2d.X = p.X;
                            p2d.Y = p.Y;
                            protoAnnotation.Point2DArray.Points.Add(p2d);
                        }

                        protoAnnotation.Name = sample.Annotations[i].Class;
                    }
                    else if (annotation is ClassNameAnnotation classNameAnnotation)
                    {
                        // This branch takes the name from the annotation object itself, while the
                        // other branches use the entry's Class.
                        protoAnnotation.Name = classNameAnnotation.Class;
                    }
                    else if (annotation is Rectangle2DArrayAnnotation rectangle2DArrayAnnotation)
                    {
                        protoAnnotation.Name = sample.Annotations[i].Class;

                        protoAnnotation.Rectangle2DArray = new Locomotive.CommunicationProtocol.Rectangle2DArray();

                        foreach (BravaRex.Rectangle2D r2d in rectangle2DArrayAnnotation.Rectangles)
                        {
                            Rectangle2D rectangle2D = new Rectangle2D();
                            rectangle2D.Angle = r2d.Angle;
                            rectangle2D.Width = r2d.Width;
                            rectangle2D.Height = r2d.Height;
                            rectangle2D.Origin = new Point2D();
                            rectangle2D.Origin.X = r2d.Origin.X;
                            rectangle2D.Origin.Y = r2d.Origin.Y;

                            protoAnnotation.Rectangle2DArray.Rectangles.Add(rectangle2D);
                        }
                    }
                    
                    // Every protocol annotation gets a ClassName from the entry's Class, whatever
                    // its type.
                    var className = new ClassName();
                    className.Name = sample.Annotations[i].Class;
                    protoAnnotation.ClassName = className;

                    samplen.Annotations.Add(protoAnnotation);
                }

                addSamples.Sample.Add(samplen);
            }

            // Set only after every sample has been converted, so an exception in the loop leaves
            // Message without AddSamples.
            Message.AddSamples = addSamples;
        }

    }
}
