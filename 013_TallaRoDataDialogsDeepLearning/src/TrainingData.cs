using TallaRo.Data.Dialogs.DeepLearning.Communication;
using BravaRex;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.Generic;
using Common;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using Region = BravaRex.Region;
using Size = System.Drawing.Size;

namespace TallaRo.Data.Dialogs.DeepLearning
{
/// <summary>
/// Event arguments for server answers.
/// </summary>
public class ServerAnswerEventArgs : EventArgs
{
    /// <summary>
    /// Model information obtained from server's answer.
    /// </summary>
    public ObtainedModelInformation Data;
}

/// <summary>
/// Event arguments from request.
/// </summary>
/// <seealso cref="EventArgs" />
public class RequestEventArgs : EventArgs
{
    /// <summary>
    /// True, when the user answers 'yes', false if answers 'no'.
    /// </summary>
    public bool Answer;
}

/// <summary>
/// Event arguments for close event.
/// </summary>
public class CloseEventArgs : EventArgs
{
    /// <summary>
    /// Error occurance indicator.
    /// </summary>
    public bool ErrorOccurred;

    /// <summary>
    /// If the new model was saved in the editor, true
    /// </summary>
    public bool NewModelSaved;

    /// <summary>
    /// Gets the reason of stopping the training.
    /// </summary>
    /// <value>
    /// The reason.
    /// </value>
    public StopReason Reason { get; internal set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CloseEventArgs"/> class.
    /// </summary>
    /// <param name="errorOccurred">if set to <c>true</c> [error occurred].</param>
    /// <param name="modelSaved">if set to <c>true</c> [model saved].</param>
    public CloseEventArgs(bool errorOccurred, bool modelSaved)
    {
        // Records whether the editor closed after an error and whether it saved a new model.
        ErrorOccurred = errorOccurred;
        NewModelSaved = modelSaved;
    }
}

/// <summary>
/// Event arguments for statue changing.
/// </summary>
public class StatusChangedEventArgs : EventArgs
{
    /// <summary>
    /// New status of server.
    /// </summary>
    public readonly ServerStatus NewStatus;

    /// <summary>
    /// Initializes a new instance of the StatusChangedEventArgs class for specific status.
    /// </summary>
    /// <param name="newStatus"></param>
    public StatusChangedEventArgs(ServerStatus newStatus)
    {
        NewStatus = newStatus;
    }
}

/// <summary>
/// Event arguments in outcomes event.
/// </summary>
public class ElementSolvedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the element.
    /// </summary>
    /// <value>
    /// The element.
    /// </value>
    public TrainingElement Element { get; }

    /// <summary>
    /// Gets the heatmaps.
    /// </summary>
    /// <value>
    /// The heatmaps.
    /// </value>
    public List<BravaRex.Image> Heatmaps { get; }

    /// <summary>
    /// Gets a value indicating whether this <see cref="ElementSolvedEventArgs" /> is the post training solution.
    /// </summary>
    /// <value>
    ///   <c>true</c> if post training solution; otherwise, <c>false</c>.
    /// </value>
    public bool PostTrainingSolution { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ElementSolvedEventArgs"/> class.
    /// </summary>
    /// <param name="te">The te.</param>
    /// <param name="hs">The heatmaps.</param>
    /// <param name="postTrainingSolution">if true post training solution, otherwise between epochs solution</param>
    public ElementSolvedEventArgs(TrainingElement te, List<BravaRex.Image> hs, bool postTrainingSolution)
    {
        Element = te;
        Heatmaps = hs;
        PostTrainingSolution = postTrainingSolution;
    }
}

/// <summary>
/// Event arguments for progress data.
/// </summary>
public class ProgressReceivedEventArgs : EventArgs
{
    /// <summary>
    /// Progress notification.
    /// </summary>
    public ProgressInfo Progress;

    /// <summary>
    /// Response is needed after emitting the event.
    /// default: true
    /// </summary>
    public bool ResponseNeeded { get; set; } = true;

    /// <summary>
    /// Optional: If response is required, this value should not be null. Specifies the reason of stopping.
    /// default: null
    /// </summary>
    public StopReason CancelReason { get; set; }

    /// <summary>
    /// Optional: If response is requried, this value should not be null. Specifies whether to stop aftert current epoch.
    /// default: false
    /// </summary>
    public bool? CancelAfterTraining { get; set; } = false;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProgressReceivedEventArgs"/> class.
    /// </summary>
    public ProgressReceivedEventArgs()
    {
        
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ProgressReceivedEventArgs" /> class.
    /// </summary>
    /// <param name="progress">The progress.</param>
    /// <param name="responseNeeded">if set to <c>true</c> [response needed].</param>
    public ProgressReceivedEventArgs(ProgressInfo progress, bool responseNeeded)
    {
        Progress = progress;
        ResponseNeeded = responseNeeded;
    }
}

/// <summary>
/// Internal class for passing solution result and heatmaps.
/// </summary>
public class SolutionResultData
{
    /// <summary>
    /// The answer
    /// </summary>
    public SolutionResult Answer;

    /// <summary>
    /// The sent image
    /// </summary>
    public BravaRex.Image SentImage;

    /// <summary>
    /// The heat maps
    /// </summary>
    public List<BravaRex.Image> HeatMaps;
}

/// <summary>
/// Internal class for passing connection answer and region of interest for solution.
/// </summary>
public class SolutionRequestAnswer
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SolutionRequestAnswer" /> class.
    /// </summary>
    /// <param name="answer">The answer.</param>
    /// <param name="roiRegion">The roi region.</param>
    /// <param name="roiBoundingBox">The roi bounding box.</param>
    public SolutionRequestAnswer(RequestAnswer answer, Region roiRegion, Box roiBoundingBox)
    {
        // Carries the server answer together with the region of interest and its bounding box that
        // apply to it.
        Answer = answer;
        RoiRegion = roiRegion;
        RoiBoundingBox = roiBoundingBox;
    }

    /// <summary>
    /// The answer.
    /// </summary>
    public RequestAnswer Answer { get; set; }

    /// <summary>
    /// The roi region.
    /// </summary>
    public Region RoiRegion { get; set; }

    /// <summary>
    /// The roi bounding box.
    /// </summary>
    public Box RoiBoundingBox { get; set; }
}

/// <summary>
/// Internal class for calls to server.
/// </summary>
public class SolutionData : IDisposable
{
    private Region roi;
    private readonly TrainingElement element;
    private readonly TrainingConfig config;
    private RoiShape roiShape;
    private string imagePath;
    private Rectangle2D? cropRequest;
    private CommonRoi commonRoi = new CommonRoi();

    /// <summary>
    /// Structure used to pass information about the results of image processing to calling classes.
    /// </summary>
    public class ElementHeatmaps : IDisposable
    {
        /// <summary>
        /// The element
        /// </summary>
        public TrainingElement Element;
        /// <summary>
        /// The heatmaps
        /// </summary>
        public List<BravaRex.Image> Heatmaps;

        /// <inheritdoc />
        public void Dispose()
        {
            // Each heatmap image is disposed, so a receiver that keeps one must copy it first.
            if (Heatmaps == null)
            {
                return;
            }

            foreach (var heatmap in Heatmaps)
            {
                heatmap.Dispose();
            }
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SolutionData"/> class.
    /// </summary>
    /// <param name="config">The configuration.</param>
    /// <param name="element">The element.</param>
    /// <param name="imagePath">The image path.</param>
    /// <param name="roiShape">The roi shape.</param>
    public SolutionData(TrainingConfig config, TrainingElement element, string imagePath, RoiShape roiShape)
    {
        this.element = element;
        this.config = config;
        this.imagePath = imagePath;
        // The shape is cloned so that Dispose releases only this copy and never the caller's
        // shape.
        this.roiShape = (RoiShape)roiShape.Clone();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SolutionData" /> class.
    /// </summary>
    /// <param name="config">The configuration.</param>
    /// <param name="element">The element.</param>
    /// <param name="imagePath">The image path.</param>
    /// <param name="cropRequest">The crop request.</param>
    public SolutionData(TrainingConfig config, TrainingElement element, string imagePath, Rectangle2D cropRequest)
    {
        this.element = element;
        this.config = config;
        this.imagePath = imagePath;
        // When cropping, no shape is set. An empty RoiShape lets BuildRoi skip rendering when that
        // shape reports itself as Default.
        this.roiShape = new RoiShape();
        this.cropRequest = cropRequest;
    }

    private void BuildRoi(Size originalSize, BravaRex.Image image)
    {
        // The region is rendered only when the ROI shape is not the default. Otherwise roi stays
        // null, or keeps whatever SendSolutionRequest later sets.
        if (!roiShape.Default)
        {
            roi = new Region();
            roiShape.Render(originalSize.Width, originalSize.Height, roi);
        }

        Box roiBox = default(Box);

        // An empty region gives a zero box, not the whole image.
        if (roi != null && config.CropImageToRoiOnSolution)
        {
            if (roi.Size != 0)
            {
                BravaRexKit.SELRIREN.RegionBoundingBox(roi, ref roiBox);
            }
            else
            {
                roiBox = default(Box);
            }

            commonRoi.Box = roiBox;
        }
        else
        {
            // Without cropping the full image size is used, measured from the image that may
            // already be cropped.
            commonRoi.Box = new Box(0, 0, image.Width, image.Height);
        }
    }

    /// <summary>
    /// Runs the solution.
    /// </summary>
    /// <param name="client">The client.</param>
    /// <returns>
    /// Structure of <see cref="ElementHeatmaps"/> type that contains information about heatmaps.
    /// </returns>
    public ElementHeatmaps Run(Socket client)
    {
        // Size.Empty marks a crop request. CreateSolutionRequest then reports the cropped image
        // size instead of the file size.
        Size originalSize = Size.Empty;
        string request;

        using (BravaRex.Image image = new BravaRex.Image())
        {
            if (cropRequest == null)
            {
                BravaRexKit.SELRIREN.LoadImage(imagePath, false, image);
                originalSize = new Size(image.Width, image.Height);
            }
            else
            {
                using (BravaRex.Image loadedImage = new BravaRex.Image())
                {
                    BravaRexKit.SELRIREN.LoadImage(imagePath, false, loadedImage);
                    BravaRexKit.SELRIREN.CropImageToRectangle(loadedImage, cropRequest.Value, CropScaleMode.InputScale, InterpolationMethod.Bilinear, 0.0f, new Pixel(0.0f, 0.0f, 0.0f, 0.0f), image);
                }
            }

            // Must run before CreateSolutionRequest, which reads roi and commonRoi.Box.
            BuildRoi(originalSize, image);

            request = CreateSolutionRequest(image, originalSize);

            // Order matters: send the header, read the answer and optional common ROI, then the
            // image and heatmaps on the same socket.
            var requestAnswer = SendSolutionRequest(client, request);

            var results = RunSolution(client, requestAnswer, image);
            // Only the heatmaps outlive this call, so the preprocessed image is released here.
            results.SentImage.Dispose();
            results.SentImage = null;

            return new ElementHeatmaps
            {
                Element = element,
                Heatmaps = results.HeatMaps,
            };
        }
    }

    private string CreateSolutionRequest(BravaRex.Image image, Size originalSize)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlElement root = xmlDoc.CreateElement("Classify");
        root.AddNode("Url", config.ModelFile);
        root.AddNode("KeepAlive", true);
        XmlElement imageNode = xmlDoc.CreateElement("Image");

        // With a crop request the server gets the cropped dimensions, and otherwise those of the
        // loaded file.
        if (originalSize == Size.Empty)
        {
            imageNode.AddNode("Width", image.Width);
            imageNode.AddNode("Height", image.Height);
        }
        else
        {
            imageNode.AddNode("Width", originalSize.Width);
            imageNode.AddNode("Height", originalSize.Height);
        }

        root.AppendChild(imageNode);

        // The Roi node is sent only when a region exists, and it carries the box computed in
        // BuildRoi.
        if (roi != null)
        {
            XmlElement roiNode = xmlDoc.CreateElement("Roi");
            roiNode.AddNode("X", commonRoi.Box.X);
            roiNode.AddNode("Y", commonRoi.Box.Y);
            roiNode.AddNode("Width", commonRoi.Box.Width);
            roiNode.AddNode("Height", commonRoi.Box.Height);
            root.AppendChild(roiNode);
        }

        // Model-specific parameters are added before the root is attached, so the XML is complete
        // when serialized.
        config.AppendSolutionRequest(root);
        xmlDoc.AppendChild(root);
        return xmlDoc.OuterXml;
    }

    private SolutionResultData RunSolution(Socket client, SolutionRequestAnswer request, BravaRex.Image image)
    {
        try
        {
            string preprocess = request.Answer.Parameters.Preprocessing.OuterXml;
            // This may change the image in place before it is preprocessed for sending.
            ImageHelpers.CustomParameters_Preprocess(image, config.CustomParameters);
            var sentImage = config.CreateSolutionPreprocessedImage(image, roi, preprocess, element, request.Answer.ModelVersion);

            SocketHelpers.SendImage(client, sentImage);

            // The server answer ends with a blank line. The value 3600 is the read limit passed to
            // ReadString.
            string xmlResult = SocketHelpers.ReadString(client, 3600, "\r\n\r\n");

            ConfigXmlDocument doc = new ConfigXmlDocument();
            doc.LoadXml(xmlResult);

            // The server reports errors either as Result/Error or as Status/Error, so both are
            // checked.
            XmlNode error = doc.SelectSingleNode("/Result/Error");
            if (error != null)
            {
                throw new Exception(error.InnerText);
            }

            XmlNode errorInner = doc.SelectSingleNode("/Status/Error");
            if (errorInner != null)
            {
                throw new Exception(errorInner.InnerText);
            }

            XmlNode count = doc.SelectSingleNode("/Result/Count");
            if (count == null)
            {
                throw new Exception("Invalid service answer.");
            }

            // Throws a FormatException if Count is not an integer. The catch below rewraps it with
            // a message only.
            int heatmapCount = int.Parse(count.InnerText);
            List<BravaRex.Image> heatmaps = new List<BravaRex.Image>();

            for (int i = 0; i < heatmapCount; i++)
            {
                using (BravaRex.Image hm = SocketHelpers.ReceiveChunk(client))
                {
                    BravaRex.Image h = config.PreprocessHeatMap(hm, image, roi, commonRoi, element);
                    heatmaps.Add(h);
                }
                // Each heatmap chunk is acknowledged with "OK" before the server sends the next,
                // so skipping it would stall the exchange.
                SocketHelpers.SendText(client, "OK", "\r\n\r\n");
            }

            return new SolutionResultData
            {
                SentImage = sentImage,
                Answer = SolutionResult.Deserialize(doc),
                HeatMaps = heatmaps
            };
        }
        catch (Exception ex)
        {
            // Only the message is kept and the inner stack trace is lost.
            throw new Exception("Error occurred during solution: " + ex.Message);
        }
    }

    private SolutionRequestAnswer SendSolutionRequest(Socket client, string request)
    {
        SocketHelpers.SendText(client, request, "\r\n\r\n");

        string xmlAnswer = SocketHelpers.ReadString(client, 3600, "\r\n\r\n");
        RequestAnswer answer = RequestAnswer.Deserialize(xmlAnswer);
        if (answer == null)
        {
            throw new Exception("Invalid service answer. Malformed answer.");
        }

        if (!string.IsNullOrEmpty(answer.Error))
        {
            throw new Exception(answer.Error);
        }

        // With a common ROI the server sends a mask chunk that must be received and acknowledged
        // before the image is sent.
        if (config.UsesCommonRoi)
        {
            using (BravaRex.Image chunk = SocketHelpers.ReceiveChunk(client))
            {
                using (var image = new BravaRex.Image(chunk))
                {
                    using (Region r = new Region())
                    {
                        // Pixels with value 1 or more form the mask region.
                        BravaRexKit.SELRIREN.ThresholdToRegion(image, null, 1, null, 0, r);

                        // The box takes its position from the server ROI and its size from the
                        // mask frame.
                        commonRoi.Box = new Box(answer.Roi.X, answer.Roi.Y, r.FrameWidth, r.FrameHeight);

                        if (roi == null || roi.IsDisposed)
                        {
                            roi = new Region();
                        }

                        // Moves the mask into full-image coordinates, using the server's frame
                        // size, and replaces any ROI built earlier.
                        BravaRexKit.SELRIREN.TranslateRegion(r, answer.Roi.X, answer.Roi.Y, false, answer.Roi.FrameWidth, answer.Roi.FrameHeight, roi);
                    }
                }
            }

            SocketHelpers.SendText(client, "OK", "\r\n\r\n");
        }

        return new SolutionRequestAnswer(answer, roi, commonRoi.Box);
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // Releases the region this object rendered or received and its cloned shape. Heatmaps
        // belong to ElementHeatmaps.
        roi?.Dispose();
        roiShape?.Dispose();
    }
}
}
