/*
 * Builds a gray, edge or elastic edge model from an image and region on a worker thread, then
 * exposes the model, its byte size, the extracted edge paths and a mass center.
 * GenerateNewModelData clones Parameters, joins any earlier build thread of this instance and
 * starts GenerateNewModelDataThread. That thread holds the static MExecutionObject and MSyncObject
 * locks for the whole build and raises ModelCreated at its end. ResultData, ModelSize,
 * ReleaseEdges and GetPoint2D take MSyncObject, so they wait while a build runs. MSyncOmpAccess
 * serializes changes to the library's parallel-computing settings with the smoothing call.
 */
using System;
using System.Threading;

using BravaRex;
using BravaRexKit;
using Amr;
using TallaRo.Data.Dialogs;
using Double = System.Double;
using ZENLEVIO.Common;

namespace TallaRo.Data
{
	internal delegate void ModelCreated();

	internal class ModelManager : IDisposable
	{
		/// <summary>
		/// Raised at the end of GenerateNewModelDataThread, on the worker thread rather than the
		/// caller's, after every lock has been released.
		/// </summary>
		public event ModelCreated ModelCreated;

		/// <summary>
		/// Callers edit this object; each build works on a clone taken when GenerateNewModelData
		/// starts, so later edits affect only the next build.
		/// </summary>
		public ParametersManager Parameters { get; private set; }
		/// <summary>
		/// Set to a single space when a build starts; replaced by a translated text or an exception
		/// message when the build fails.
		/// </summary>
		public string ErrorMessage { get; private set; }
		public bool WasErrorOccurred { get; private set; }

		public bool IsClosing 
		{
			get { return _isClosing; }
			set { _isClosing = value; }
		}
		/// <summary>
		/// Wraps the stored paths in a new list; with no stored holder or an empty one, it returns
		/// an empty list rather than null.
		/// </summary>
		public SafeList<Path> ReleaseEdges()
		{
			lock (MSyncObject)
			{
				if(_edges != null && _edges.HasValue)
				{
					return new SafeList<Path>(_edges.Release().Release());
				}
				return new SafeList<Path>();
			}
		}
		/// <summary>
		/// Mass center from the last build; null before any build, after a cancellation, or when no
		/// edges were found.
		/// </summary>
		public BravaRex.Point2D? GetPoint2D
		{
			get
			{
				lock (MSyncObject)
				{
					return _point2D;
				}
			}
		}

		
		public ModelManager(TMModelType modelType)
		{
			Parameters = new ParametersManager(modelType);
		}
		/// <summary>
		/// The ResetIsCurrentWorkCancelled call runs first, so an earlier CancelFilterExecution
		/// does not stop this load; the native image is disposed once it has been converted to an
		/// Amr struct.
		/// </summary>
		public static Amr.Struct LoadImage(string fileName)
		{
			using (Image inputImage = new Image())
			{
				ProcessHelper.ResetIsCurrentWorkCancelled();
				SELRIREN.LoadImage(fileName, false, inputImage);
				return BravaRex.Amr.Convert.ToAmr(inputImage, true).asStruct();
			}
		}
		/// <summary>
		/// Returns null for a null input, and also when the smoothed output is not Valid.
		/// </summary>
		public System.Drawing.Bitmap SmoothModelImage(Amr.Struct image)
		{
			if (image == null)
				return null;

			using (Image outImage = new Image())
			{
				SmoothModelImage(image, outImage);
				return !outImage.Valid ? null : outImage.CreateBitmap();
			}
		}
		public void SmoothModelImage(Amr.Struct image, BravaRex.Image outImage)
		{
			if (image == null)
				throw new ArgumentNullException("image");

			if (outImage == null)
				throw new ArgumentNullException("outImage");
			
			using (Image inImage = BravaRex.Amr.Convert.ToImage(image, true))
			{
				// Gray models and a standard deviation below 0.001 (for example 0.0005) skip
				// smoothing; the output is then reset from the unsmoothed input.
				if (Parameters.ModelType == TMModelType.GrayModel 
					|| Parameters.ModelType == TMModelType.GrayModel2
					|| Math.Abs(Parameters.SmoothingStdDev) < 0.001f)
				{
					outImage.Reset(inImage);
					return;
				}
				// Any failure while smoothing is caught here and outImage keeps its earlier
				// content.
				try
				{
					using (Image img = new Image())
					{
						// Serializes this native call with the SetParallelComputing changes made
						// by a build.
						lock (MSyncOmpAccess)
						{
							ProcessHelper.ResetIsCurrentWorkCancelled();
							SELRIREN.SmoothImage_Gauss(inImage, Parameters.SmoothingStdDev, 3, img);
						}
						outImage.Reset(img);
					}
				}
				catch (Exception)
				{

				}
			}
		}
		public static void CancelFilterExecution()
		{
			ProcessHelper.CancelCurrentWork();
		}
		public static float ProgressValue
		{
			get
			{
				return ProcessHelper.CurrentProgressValue;
			}
		}
		/// <summary>
		/// Wraps the rectangle in an optional ("Rectangle2D*") Amr value and copies the origin,
		/// width, height and angle into its fields.
		/// </summary>
		public static Amr.Data GetReferenceFrameData(Rectangle2D rectangle2D)
		{
			var res = Amr.Type.Env.NewData("Rectangle2D*");
			res.asOptional().Value = Amr.Type.Env.NewData("Rectangle2D");

			var origin = res.asOptional().Value.asStruct()["Origin"].asStruct();
			origin["X"].asReal().Value = rectangle2D.Origin.X;
			origin["Y"].asReal().Value = rectangle2D.Origin.Y;
			res.asOptional().Value.asStruct()["Width"].asReal().Value = rectangle2D.Width;
			res.asOptional().Value.asStruct()["Height"].asReal().Value = rectangle2D.Height;
			res.asOptional().Value.asStruct()["Angle"].asReal().Value = rectangle2D.Angle;
			return res;
		}
		/// <summary>
		/// Non-blocking apart from the join: parameters are cloned before waiting, and the caller's
		/// thread waits for any earlier build of this instance before the new thread starts.
		/// </summary>
		public void GenerateNewModelData(bool previewOnly)
		{
			ErrorMessage = " ";
			var parametersToGenerate = Parameters.ClonedParameters();
			WaitForFinishExecution();
			_modelThread = new System.Threading.Thread(() => GenerateNewModelDataThread(parametersToGenerate, previewOnly));
			_modelThread.Start();
		}
		public void WaitForFinishExecution()
		{
			if (_modelThread != null && _modelThread.IsAlive)
			{
				_modelThread.Join();
			}
		}
		/// <summary>
		/// Worker-thread body. Settings are copied under MSyncObject, then the build runs under it
		/// as well, so readers wait for its end.
		/// </summary>
		private void GenerateNewModelDataThread(InternalModelParameters parameters, bool previewOnly)
		{
			// Only the error flag is reset here; ErrorMessage was already reset by
			// GenerateNewModelData.
			WasErrorOccurred = false;
			ProcessHelper.ResetIsCurrentWorkCancelled();
			Point2D centerOfMass = new Point2D();
			int s;
			Point2D outPoint = new Point2D();
			Point2D outPoint2 = new Point2D();

			float minAngle;
			float maxAngle;
			float anglePrecision;
			int minPyramidLevel;
			int? maxPyramidLevel;
			float minScale;
			float maxScale;
			float scalePrecision;
			float edgeCompleteness;

			float smoothingStdDev;
			float edgeMagnitudeThreshold;
			float edgeHysteresis;

			AngleDifferenceTolerance gradientTolerance;
			Rectangle2D? referenceFrame;

			lock (MSyncObject)
			{
				// The caller holds MSyncObject, which DisposeDiagnosticData needs because it takes
				// no lock itself.
				DisposeDiagnosticData();

				gradientTolerance = parameters.GradientDifferenceTolerance;
				
				edgeCompleteness = parameters.EdgeCompleteness;
				edgeHysteresis = parameters.EdgeHysteresis;
				edgeMagnitudeThreshold = parameters.EdgeMagnitudeThreshold;
				smoothingStdDev = parameters.SmoothingStdDev;
				
				referenceFrame = parameters.ReferenceFrame;

				// Preview limits the search to one angle (0), one scale (1) and a single pyramid
				// level; for example, MinPyramidLevel 2 gives both min and max level 2.
				if (previewOnly)
				{
					minAngle = maxAngle = 0;
					anglePrecision = 1;
					minScale = 1;
					maxScale = 1;
					scalePrecision = 1;
					maxPyramidLevel = minPyramidLevel = parameters.MinPyramidLevel;
				}
				else
				{
					minAngle = parameters.MinAngle;
					maxAngle = parameters.MaxAngle;
					anglePrecision = parameters.AnglePrecision;
					minScale = parameters.MinScale;
					maxScale = parameters.MaxScale;
					scalePrecision = parameters.ScalePrecision;
					minPyramidLevel = parameters.MinPyramidLevel;
					maxPyramidLevel = parameters.MaxPyramidLevel;
				}
			}

			// Kept so the finally block can restore the thread count that was set before the
			// build.
			int oldThreadNumber = SELRIREN.GetParallelComputingThreadsCount();

			// Diagnostic mode is switched off during the build and restored in finally.
			bool diagnosticModeValue = Settings.IsDiagnosticModeEnabled;
			
			// The models are created and filled under MSyncObject too, so readers never see one half built
			// or dispose it under the build.
			lock (MExecutionObject)
			lock (MSyncObject)
			{
				// Filled by the edge builds but disposed when this using block ends; it is not
				// kept after the build.
				using (SafeNullableRef<SafeList<Image>> cannyOutput = BravaRex.Nullable.CreateSafe<SafeList<Image>>())
				{
					using (var pyramidLevels = new BravaRex.SafeList<Image>())
					using (Image inImage = BravaRex.Amr.Convert.ToImage(parameters.ImageData, true))
					using (Region roi = BravaRex.Amr.Convert.ToRegion(parameters.RegionData, true))
					{
						try
						{
							// On success this holder becomes _edges, which owns it from then on.
							SafeNullableRef<SafeList<Path>> paths = BravaRex.Nullable.CreateSafe<SafeList<Path>>();
							Point2D? massCenter = null;

							lock (MSyncOmpAccess)
							{
								// Leaves one core free. With 8 cores this gives 7 threads and
								// parallel on; with 2 cores it gives 1 and parallel off; with 1
								// core it gives 0, so the flag is true and the count is clamped to
								// 1.
								var processorCount = Environment.ProcessorCount - 1;
								SELRIREN.SetParallelComputing((processorCount != 1), (processorCount < 1) ? 1 : processorCount);
							}
							Settings.IsDiagnosticModeEnabled = false;
							// In preview no gray model is built; only the region's mass center is
							// computed, and it becomes null if that fails.
							if (previewOnly)
							{
								if (Parameters.ModelType == TMModelType.GrayModel
									|| Parameters.ModelType == TMModelType.GrayModel2)
								{
									try
									{
										SELRIREN.RegionMassCenter(roi, out centerOfMass, out s);
										massCenter = centerOfMass;
									}
									catch 
									{
										massCenter = null;
									}
								}
							}
							else if (Parameters.ModelType == TMModelType.GrayModel)
							{
								// Created on first use and filled again in place by later builds;
								// DisposeResultData sets it back to null.
								if (_grayModel == null)
								{
									_grayModel = new GrayModel();
								}

								SELRIREN.CreateGrayModel(inImage,
													roi,
													referenceFrame,
													minPyramidLevel,
													maxPyramidLevel,
													minAngle,
													maxAngle,
													anglePrecision,
													minScale,
													maxScale,
													scalePrecision,
													_grayModel,
													out outPoint,
													pyramidLevels);

								massCenter = outPoint;
							}
							else if (Parameters.ModelType == TMModelType.GrayModel2)
							{
								if (_grayModel2 == null)
								{
									_grayModel2 = new GrayModel2();
								}

								SELRIREN.CreateGrayModel2(inImage,
													roi,
													referenceFrame,
													minPyramidLevel,
													maxPyramidLevel,
													minAngle,
													maxAngle,
													anglePrecision,
													minScale,
													maxScale,
													scalePrecision,
													_grayModel2,
													out outPoint2,
													pyramidLevels);

								massCenter = outPoint2;
							}

							// This is a separate if, not an else-if, so edge models are also built
							// in preview, with the single-angle, single-scale settings chosen
							// above.
							if (Parameters.ModelType == TMModelType.EdgeModel1)
							{
								SELRIREN.CreateEdgeModel1(inImage,
													roi,
													referenceFrame,
													minPyramidLevel,
													maxPyramidLevel,
													smoothingStdDev,
													edgeMagnitudeThreshold,
													edgeHysteresis,
													minAngle,
													maxAngle,
													anglePrecision,
													minScale,
													maxScale,
													scalePrecision,
													edgeCompleteness,
													_edgeModel,
													out massCenter,
													paths,
													cannyOutput);
							}
							else if (Parameters.ModelType == TMModelType.EdgeModel2)
							{
								SELRIREN.CreateEdgeModel2(inImage,
													roi,
													referenceFrame,
													minPyramidLevel,
													maxPyramidLevel,
													smoothingStdDev,
													edgeMagnitudeThreshold,
													edgeHysteresis,
													minAngle,
													maxAngle,
													anglePrecision,
													minScale,
													maxScale,
													scalePrecision,
													edgeCompleteness,
													_edgeModel2,
													out massCenter,
													paths,
													cannyOutput);
							}
							else if (Parameters.ModelType == TMModelType.EdgeModel_Elastic)
							{
								SELRIREN.CreateEdgeModel_Elastic(inImage,
															roi,
															referenceFrame,
															gradientTolerance,
															smoothingStdDev,
															edgeMagnitudeThreshold,
															edgeHysteresis,
															minAngle,
															maxAngle,
															minScale,
															maxScale,
															_edgeModel_Elastic,
															out massCenter,
															paths);
							}
							if (Parameters.ModelType == TMModelType.EdgeModel1 
								|| Parameters.ModelType == TMModelType.EdgeModel2)
							{
								// Reports an error only when neither edge holder has a value; the
								// mass center is cleared so readers see no point.
								if(!_edgeModel.HasValue && !_edgeModel2.HasValue)
								{
									massCenter = null;
									WasErrorOccurred = true;
									ErrorMessage = Translator.Tr("No edges found. Perhaps inMaxPyramidLevel or inEdgeThreshold is set too high or ROI is too small.");
								}
							}
							if(Parameters.ModelType == TMModelType.EdgeModel_Elastic)
							{
								if (!_edgeModel_Elastic.HasValue)
								{
									massCenter = null;
									WasErrorOccurred = true;
									ErrorMessage = Translator.Tr("No edges found. Perhaps inEdgeThreshold is set too high or ROI is too small.");
								}
							}

							SELRIREN.DischargeSELRIRENImageMemoryPools();

							// This thread already holds MSyncObject; C# Monitor locks are
							// reentrant, so this does not block.
							lock (MSyncObject)
							{
								_edges = paths;
								_point2D = massCenter;
							}
						}
						catch (CancellationException)
						{
							// A cancellation leaves WasErrorOccurred false and ErrorMessage at a
							// single space; edges become an empty holder and the point becomes
							// null.
							lock (MSyncObject)
							{
								_edges = BravaRex.Nullable.CreateSafe<SafeList<Path>>();
								_point2D = null;
							}
						}
						catch (Exception ex)
						{
							// _edges stays null after DisposeDiagnosticData, so ReleaseEdges
							// returns an empty list.
							WasErrorOccurred = true;
							ErrorMessage = ex.Message;
						}
						finally
						{
							// Restores the saved count; parallel mode stays on unless that count
							// was 1.
							lock (MSyncOmpAccess)
							{
								SELRIREN.SetParallelComputing(oldThreadNumber != 1, oldThreadNumber);
							}
							Settings.IsDiagnosticModeEnabled = diagnosticModeValue;
						}
					}
				}
			}
			// Raised after a successful, failed or cancelled build, once the locks are released,
			// so handlers can read results without waiting.
			ModelCreated?.Invoke();
		}

		/// <summary>
		/// Converts only the model that matches Parameters.ModelType; returns null when that model
		/// has not been built.
		/// </summary>
		public Amr.Data ResultData
		{
			get
			{
				lock (MSyncObject)
				{
					if(Parameters.ModelType == TMModelType.GrayModel && _grayModel != null)
					{
						return BravaRex.Amr.Convert.ToAmr(_grayModel, true);
					}
					if(Parameters.ModelType == TMModelType.EdgeModel1 && _edgeModel.HasValue)
					{
						return BravaRex.Amr.Convert.ToAmr(_edgeModel.Value, true);
					}
					if(Parameters.ModelType == TMModelType.EdgeModel2 && _edgeModel2.HasValue)
					{
						return BravaRex.Amr.Convert.ToAmr(_edgeModel2.Value, true);
					}
					if(Parameters.ModelType == TMModelType.EdgeModel_Elastic && _edgeModel_Elastic.HasValue)
					{
						return BravaRex.Amr.Convert.ToAmr(_edgeModel_Elastic.Value, true);
					}
					if (Parameters.ModelType == TMModelType.GrayModel2 && _grayModel2 != null)
					{
						return BravaRex.Amr.Convert.ToAmr(_grayModel2, true);
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Size in bytes as a double: 0 when no matching model exists or a non-memory error occurs,
		/// and positive infinity on OutOfMemoryException.
		/// </summary>
		public double ModelSize
		{
			get
			{
				lock (MSyncObject)
				{
					long memory = 0;
					try
					{
						if (Parameters.ModelType == TMModelType.GrayModel && _grayModel != null)
							SELRIREN.GrayModelByteSize(_grayModel, ref memory);
						else if (Parameters.ModelType == TMModelType.GrayModel2 && _grayModel2 != null)
							SELRIREN.GrayModel2ByteSize(_grayModel2, ref memory);
						else if (Parameters.ModelType == TMModelType.EdgeModel2 && _edgeModel2.HasValue)
							SELRIREN.EdgeModel2ByteSize(_edgeModel2.Value, ref memory);
						else if (Parameters.ModelType == TMModelType.EdgeModel1 && _edgeModel.HasValue)
							SELRIREN.EdgeModelByteSize(_edgeModel.Value, ref memory);
						else if (Parameters.ModelType == TMModelType.EdgeModel_Elastic && _edgeModel_Elastic.HasValue)
							SELRIREN.EdgeModel_ElasticByteSize(_edgeModel_Elastic.Value, ref memory);
					}
					catch (OutOfMemoryException)
					{
						return Double.PositiveInfinity;
					}
					catch (Exception)
					{

					}
					return memory;
				}
			}
		}


		/// <summary>
		/// Takes MSyncObject so a running build is not disposed under it; the diagnostic edges and
		/// point are left untouched.
		/// </summary>
		public void DisposeModelData()
		{
			lock (MSyncObject)
			{
				DisposeResultData();
			}
		}
		/// <summary>
		/// Takes no lock; callers must hold MSyncObject or be disposing.
		/// </summary>
		public void DisposeDiagnosticData()
		{
			if (_edges != null)
				_edges.Dispose();
			_edges = null;
			_point2D = null;
		}
		/// <summary>
		/// Edge holders are replaced by fresh empty ones so later HasValue checks work; gray models
		/// are set to null so the next build creates them again.
		/// </summary>
		private void DisposeResultData()
		{
			if (_edgeModel != null)
			{
				_edgeModel.Dispose();
				_edgeModel = BravaRex.Nullable.CreateSafe<EdgeModel>();
			}
			if (_edgeModel2 != null)
			{
				_edgeModel2.Dispose();
				_edgeModel2 = BravaRex.Nullable.CreateSafe<EdgeModel2>();
			}
			if(_edgeModel_Elastic != null)
			{
				_edgeModel_Elastic.Dispose();
				_edgeModel_Elastic = BravaRex.Nullable.CreateSafe<EdgeModel_Elastic>();
			}
			if (_grayModel != null)
			{
				_grayModel.Dispose();
				_grayModel = null;
			}
			if (_grayModel2 != null)
			{
				_grayModel2.Dispose();
				_grayModel2 = null;
			}
		}
		/// <summary>
		/// There is no finalizer, so the call with disposing false does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeDiagnosticData();
				DisposeResultData();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Static, so the locks are shared by every instance, matching the global SELRIREN state they
		/// guard.
		/// </summary>
		private static readonly object MExecutionObject = new object();
		/// <summary>
		/// Guards every model field, _edges and _point2D; the worker thread holds it for the whole
		/// build.
		/// </summary>
		private static readonly object MSyncObject = new object();
		/// <summary>
		/// Serializes changes to the library's global parallel-computing settings with the
		/// smoothing call.
		/// </summary>
		private static readonly object MSyncOmpAccess = new object();

		private volatile bool _isClosing;

		/// <summary>
		/// Only the last started build thread is kept; WaitForFinishExecution joins it.
		/// </summary>
		private System.Threading.Thread _modelThread;

		private GrayModel _grayModel;
		private GrayModel2 _grayModel2;
		/// <summary>
		/// Edge holders start as empty holders rather than null and are only ever replaced by empty
		/// ones, so HasValue can be read without a null check.
		/// </summary>
		private SafeNullableRef<EdgeModel> _edgeModel = BravaRex.Nullable.CreateSafe<EdgeModel>();
		private SafeNullableRef<EdgeModel2> _edgeModel2 = BravaRex.Nullable.CreateSafe<EdgeModel2>();
		private SafeNullableRef<EdgeModel_Elastic> _edgeModel_Elastic = BravaRex.Nullable.CreateSafe<EdgeModel_Elastic>();

		/// <summary>
		/// Null until the first build and after DisposeDiagnosticData; replaced on each successful
		/// or cancelled build.
		/// </summary>
		private SafeNullableRef<SafeList<Path>> _edges;
		private BravaRex.Point2D? _point2D;
	}
}
