/*
 * Provides equality, hashing and assignment for a group of parameter and model-identifier types.
 * DataMatrixCodeParams wraps a native object: its comparison and copy call the native equality and
 * assignment routines in selriren.Functions on the references from GetNativeRef. GC.KeepAlive
 * holds each wrapper reachable until those calls return. The other types keep their settings in
 * managed fields. They compare those fields one by one, hash them by XOR of the field hashes, and
 * copy them with op_Assign.
 */
namespace BravaRex
{
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Base for wrappers whose native object is compared through the native DataMatrixCodeParams
	/// equality routine. The constructor passes the pointer on to NativeMatrixHandleBase.
	/// </summary>
	public abstract class NativeEquatableResource
		: NativeMatrixHandleBase
	{
		internal unsafe NativeEquatableResource(selriren.DataMatrixCodeParams* native)
			: base(native)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object other)
		{
			AssertDisposed();

			if (other == null)
			{
				return false;
			}

			var otherNative = other as NativeMatrixHandle;

			if (otherNative == null)
			{
				return false;
			}

			// Both wrappers are empty, so they are treated as equal without calling into native
			// code.
			if (GetNativePtr() == null && otherNative.GetNativePtr() == null)
			{
				GC.KeepAlive(this);
				return true;
			}

			if (GetNativePtr() != null && otherNative.GetNativePtr() != null)
			{
				var lhs = GetNativeRef();
				var rhs = otherNative.GetNativeRef();
				var tmp = selriren.Functions.DataMatrixCodeParams_opEquality(lhs, rhs);

				// Keeps this wrapper reachable until the native call has returned, so it cannot be
				// collected while its pointer is in use.
				GC.KeepAlive(this);

				return tmp;
			}

			GC.KeepAlive(this);

			return false;
		}

		/// <summary>
		/// Hashes only the runtime type and ignores the native contents. Every instance of one
		/// class gets the same hash, so hash-based collections still find equal objects, but all
		/// instances share one bucket.
		/// </summary>
		public override int GetHashCode()
		{
			AssertDisposed();

			var hashCode = GetType().GetHashCode();

			GC.KeepAlive(this);

			return hashCode;
		}
	}

	[DebuggerDisplay("Polarity={Polarity}, MinRowCount={MinRowCount}, MaxRowCount={MaxRowCount}, MinColumnCount={MinColumnCount}, MaxColumnCount={MaxColumnCount}")]
	public partial class DataMatrixCodeParams
		: NativeEquatableResource
	{
		/// <summary>
		/// Null-safe static comparison. Two nulls are equal, and null against an instance is
		/// unequal; otherwise the instance Equals decides.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DataMatrixCodeParams lhs, DataMatrixCodeParams rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Equals(DataMatrixCodeParams other)
		{
			AssertDisposed();

			if (other == null)
			{
				return false;
			}

			var lhs = GetNativeRef();
			var rhs = other.GetNativeRef();
			var tmp = selriren.Functions.DataMatrixCodeParams_opEquality(lhs, rhs);

			// The native call reads through both references, so both wrappers are kept reachable
			// until after it.
			GC.KeepAlive(this);
			GC.KeepAlive(other);
			GC.KeepAlive(this);

			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			AssertDisposed();

			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				GC.KeepAlive(this);
				return false;
			}

			return Equals((DataMatrixCodeParams)obj);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public unsafe void op_Assign(DataMatrixCodeParams rhs)
		{
			AssertDisposed();

			if (rhs.IsDataOwner)
			{
				var rhsNative = rhs.GetNativeRef();
				selriren.Functions.DataMatrixCodeParams_opAssign(this.GetNativeRef(), rhsNative);
			}
			else
			{
				SetPtr(rhs.GetNativePtr(), false);
			}

			GC.KeepAlive(this);
		}
	}

	[DebuggerDisplay("ContrastThreshold={ContrastThreshold}, ContrastPerturbations={ContrastPerturbations}, FinderTradeoff={FinderTradeoff}, UseSuperRes={UseSuperRes}")]
	public partial class DataMatrixDetectionParams
	{
		/// <summary>
		/// Equals, GetHashCode and op_Assign each read or copy all eight of these fields, so a new
		/// field must be added to all three.
		/// </summary>
		private int m_contrastThreshold;
		private int m_contrastPerturbations;
		private DataMatrixDetectionMethod m_detectionMethod;
		private DataMatrixPyramidStrategy m_pyramidStrategy;
		private DataMatrixOutlineStrategy m_outlineStrategy;
		/// <summary>
		/// Nullable: null is a distinct value, equal only to another null, and it hashes to 0.
		/// </summary>
		private DataMatrixFinderTradeoff? m_finderTradeoff;
		private DataMatrixEdgeTracker m_edgeTracker;
		private bool? m_useSuperRes;

		/// <summary>
		/// Stores every argument as given; no range checks are made.
		/// </summary>
		public DataMatrixDetectionParams(int contrastThreshold, int contrastPerturbations, DataMatrixDetectionMethod detectionMethod, DataMatrixPyramidStrategy pyramidStrategy, DataMatrixOutlineStrategy outlineStrategy, DataMatrixFinderTradeoff? finderTradeoff, DataMatrixEdgeTracker edgeTracker, bool? useSuperRes)
		{
			m_contrastThreshold = contrastThreshold;
			m_contrastPerturbations = contrastPerturbations;
			m_detectionMethod = detectionMethod;
			m_pyramidStrategy = pyramidStrategy;
			m_outlineStrategy = outlineStrategy;
			m_finderTradeoff = finderTradeoff;
			m_edgeTracker = edgeTracker;
			m_useSuperRes = useSuperRes;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DataMatrixDetectionParams lhs, DataMatrixDetectionParams rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DataMatrixDetectionParams other)
		{
			if (other == null)
			{
				return false;
			}

			var tmpContrastThreshold = m_contrastThreshold;
			bool tmp = false;

			if (tmpContrastThreshold.Equals(other.m_contrastThreshold))
			{
				var tmpContrastPerturbations = m_contrastPerturbations;

				if (tmpContrastPerturbations.Equals(other.m_contrastPerturbations))
				{
					if (m_detectionMethod.Equals(other.m_detectionMethod))
					{
						if (m_pyramidStrategy.Equals(other.m_pyramidStrategy))
						{
							if (m_outlineStrategy.Equals(other.m_outlineStrategy))
							{
								if (m_finderTradeoff.Equals(other.m_finderTradeoff))
								{
									if (m_edgeTracker.Equals(other.m_edgeTracker))
									{
										if (m_useSuperRes.Equals(other.m_useSuperRes))
										{
											tmp = true;
										}
									}
								}
							}
						}
					}
				}
			}

			// Only extends this object's lifetime to this point; it does not change the result.
			GC.KeepAlive(this);
			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				return false;
			}

			return Equals((DataMatrixDetectionParams)obj);
		}

		/// <summary>
		/// Combines all eight field hashes with XOR, so the order of the named intermediates does
		/// not matter. Equal hashes cancel: int hashes are the value itself, so contrastThreshold 5
		/// and contrastPerturbations 5 give 5 ^ 5 = 0 and add nothing. Equal objects still always
		/// hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpContrastThreshold = m_contrastThreshold;
			var tmpContrastPerturbations = m_contrastPerturbations;
			var hashWithOutlineStrategy = m_edgeTracker.GetHashCode() ^ m_outlineStrategy.GetHashCode();
			var hashWithPyramidStrategy = m_pyramidStrategy.GetHashCode() ^ hashWithOutlineStrategy;
			var hashWithDetectionMethod = m_detectionMethod.GetHashCode() ^ hashWithPyramidStrategy;
			var hashWithUseSuperRes = m_useSuperRes.GetHashCode() ^ hashWithDetectionMethod;
			var hashWithFinderTradeoff = m_finderTradeoff.GetHashCode() ^ hashWithUseSuperRes;
			var hashWithContrastPerturbations = tmpContrastPerturbations.GetHashCode() ^ hashWithFinderTradeoff;
			var hash = tmpContrastThreshold.GetHashCode() ^ hashWithContrastPerturbations;

			GC.KeepAlive(this);

			return hash;
		}

		/// <summary>
		/// Write-only setters: values enter here or through the constructor, and Equals,
		/// GetHashCode and op_Assign read them back from the fields.
		/// </summary>
		public int ContrastPerturbations
		{
			set
			{
				m_contrastPerturbations = value;
			}
		}

		public int ContrastThreshold
		{
			set
			{
				m_contrastThreshold = value;
			}
		}

		public DataMatrixDetectionMethod DetectionMethod
		{
			set
			{
				m_detectionMethod = value;
			}
		}

		public DataMatrixEdgeTracker EdgeTracker
		{
			set
			{
				m_edgeTracker = value;
			}
		}

		public DataMatrixFinderTradeoff? FinderTradeoff
		{
			set
			{
				m_finderTradeoff = value;
			}
		}

		public DataMatrixOutlineStrategy OutlineStrategy
		{
			set
			{
				m_outlineStrategy = value;
			}
		}

		public DataMatrixPyramidStrategy PyramidStrategy
		{
			set
			{
				m_pyramidStrategy = value;
			}
		}

		public bool? UseSuperRes
		{
			set
			{
				m_useSuperRes = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(DataMatrixDetectionParams rhs)
		{
			m_contrastThreshold = rhs.m_contrastThreshold;
			m_contrastPerturbations = rhs.m_contrastPerturbations;
			m_detectionMethod = rhs.m_detectionMethod;
			m_pyramidStrategy = rhs.m_pyramidStrategy;
			m_outlineStrategy = rhs.m_outlineStrategy;
			m_finderTradeoff = rhs.m_finderTradeoff;
			m_edgeTracker = rhs.m_edgeTracker;
			m_useSuperRes = rhs.m_useSuperRes;
		}
	}

	[DebuggerDisplay("GS1Datamatrix={GS1Datamatrix}, IsDefault={IsDefault}")]
	public partial struct DatamatrixParameters
	{
		/// <summary>
		/// Equals, GetHashCode, ToString and operator == all read these four fields, so a new field
		/// must be added to each.
		/// </summary>
		private AnyCodeMirrorImages m_mirrorImages;
		private AnyCodeInverse m_inverseDatamatrix;

		private bool m_gS1Datamatrix;
		private DPMMode m_dPMMode;

		public DatamatrixParameters(AnyCodeMirrorImages mirrorImages, AnyCodeInverse inverseDatamatrix, [MarshalAs(UnmanagedType.U1)] bool gS1Datamatrix, DPMMode dPMMode)
		{
			m_mirrorImages = mirrorImages;
			m_inverseDatamatrix = inverseDatamatrix;
			m_gS1Datamatrix = gS1Datamatrix;
			m_dPMMode = dPMMode;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DatamatrixParameters lhs, DatamatrixParameters rhs)
		{
			return lhs.Equals(rhs);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DatamatrixParameters other)
		{
			bool tmp = false;

			if (m_mirrorImages.Equals(other.m_mirrorImages))
			{
				if (m_inverseDatamatrix.Equals(other.m_inverseDatamatrix))
				{
					var tmpGS1Datamatrix = m_gS1Datamatrix;

					if (tmpGS1Datamatrix.Equals(other.m_gS1Datamatrix))
					{
						if (m_dPMMode.Equals(other.m_dPMMode))
						{
							tmp = true;
						}
					}
				}
			}

			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				return false;
			}

			return Equals((DatamatrixParameters)obj);
		}

		/// <summary>
		/// XOR of the four field hashes. A bool hashes to 1 for true and 0 for false, so the GS1
		/// flag only flips the lowest bit of the result.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpGS1Datamatrix = m_gS1Datamatrix;
			var hashWithInverseDatamatrix = m_dPMMode.GetHashCode() ^ m_inverseDatamatrix.GetHashCode();
			var hashWithMirrorImages = m_mirrorImages.GetHashCode() ^ hashWithInverseDatamatrix;
			var hash = tmpGS1Datamatrix.GetHashCode() ^ hashWithMirrorImages;

			return hash;
		}

		/// <summary>
		/// Prints the four fields in constructor order, separated by commas, so the GS1 flag
		/// appears as True or False.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}, {3}", m_mirrorImages, m_inverseDatamatrix, m_gS1Datamatrix, m_dPMMode);
		}

		public DPMMode DPMMode
		{
			set
			{
				m_dPMMode = value;
			}
		}

		public bool GS1Datamatrix
		{
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_gS1Datamatrix = value;
			}
		}

		public AnyCodeInverse InverseDatamatrix
		{
			set
			{
				m_inverseDatamatrix = value;
			}
		}

		public bool IsDefault
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				var tmp = Default;

				return this.Equals(tmp);
			}
		}

		public AnyCodeMirrorImages MirrorImages
		{
			set
			{
				m_mirrorImages = value;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(DatamatrixParameters lhs, DatamatrixParameters rhs)
		{
			return
				lhs.m_mirrorImages == rhs.m_mirrorImages &&
				lhs.m_inverseDatamatrix == rhs.m_inverseDatamatrix &&
				lhs.m_gS1Datamatrix == rhs.m_gS1Datamatrix &&
				lhs.m_dPMMode == rhs.m_dPMMode;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(DatamatrixParameters lhs, DatamatrixParameters rhs)
		{
			return !(lhs == rhs);
		}
	}

	[DebuggerDisplay("ModelDirectory={ModelDirectory}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
	public partial class DetectAnomalies1ModelId
	{
		/// <summary>
		/// Identify a model by directory and device. All three fields take part in equality and
		/// hashing.
		/// </summary>
		private string m_modelDirectory;
		private DeviceKind? m_deviceType;
		private int m_deviceIndex;

		public DetectAnomalies1ModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
		{
			m_modelDirectory = modelDirectory;
			m_deviceType = deviceType;
			m_deviceIndex = deviceIndex;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DetectAnomalies1ModelId lhs, DetectAnomalies1ModelId rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DetectAnomalies1ModelId other)
		{
			if (other == null)
			{
				return false;
			}

			bool tmp = false;

			if (m_modelDirectory.Equals(other.m_modelDirectory))
			{
				if (m_deviceType.Equals(other.m_deviceType))
				{
					var tmpDeviceIndex = m_deviceIndex;

					if (tmpDeviceIndex.Equals(other.m_deviceIndex))
					{
						tmp = true;
					}
				}
			}

			GC.KeepAlive(this);
			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				GC.KeepAlive(this);
				return false;
			}

			// Reached only for the exact same runtime type, so a subclass instance never equals
			// this one.
			return Equals((DetectAnomalies1ModelId)obj);
		}

		/// <summary>
		/// XOR of the directory, device type and index hashes. A null device type hashes to 0, and
		/// the directory must be non-null for its GetHashCode call.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpDeviceIndex = m_deviceIndex;
			var hashWithDeviceType = m_modelDirectory.GetHashCode() ^ m_deviceType.GetHashCode();
			var hash = tmpDeviceIndex.GetHashCode() ^ hashWithDeviceType;

			GC.KeepAlive(this);

			return hash;
		}

		/// <summary>
		/// Write-only setters; the values are read back only through equality, hashing and
		/// op_Assign.
		/// </summary>
		public int DeviceIndex
		{
			set
			{
				m_deviceIndex = value;
			}
		}

		public DeviceKind? DeviceType
		{
			set
			{
				m_deviceType = value;
			}
		}

		public string ModelDirectory
		{
			set
			{
				m_modelDirectory = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(DetectAnomalies1ModelId rhs)
		{
			m_modelDirectory = rhs.m_modelDirectory;
			m_deviceType = rhs.m_deviceType;
			m_deviceIndex = rhs.m_deviceIndex;
		}
	}

	[DebuggerDisplay("ModelDirectory={ModelDirectory}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
	public partial class DetectAnomalies2ModelId
	{
		/// <summary>
		/// Same three identifying fields as the first anomaly model id, with identical equality and
		/// hashing rules.
		/// </summary>
		private string m_modelDirectory;
		private DeviceKind? m_deviceType;
		private int m_deviceIndex;

		public DetectAnomalies2ModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
		{
			m_modelDirectory = modelDirectory;
			m_deviceType = deviceType;
			m_deviceIndex = deviceIndex;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DetectAnomalies2ModelId lhs, DetectAnomalies2ModelId rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DetectAnomalies2ModelId other)
		{
			if (other == null)
			{
				return false;
			}

			bool tmp = false;

			if (m_modelDirectory.Equals(other.m_modelDirectory))
			{
				if (m_deviceType.Equals(other.m_deviceType))
				{
					var tmpDeviceIndex = m_deviceIndex;

					if (tmpDeviceIndex.Equals(other.m_deviceIndex))
					{
						tmp = true;
					}
				}
			}

			GC.KeepAlive(this);
			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				GC.KeepAlive(this);
				return false;
			}

			return Equals((DetectAnomalies2ModelId)obj);
		}

		/// <summary>
		/// XOR of the three field hashes. Device index 0 with a null device type adds 0, leaving
		/// only the directory's hash.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpDeviceIndex = m_deviceIndex;
			var hashWithDeviceType = m_modelDirectory.GetHashCode() ^ m_deviceType.GetHashCode();
			var hash = tmpDeviceIndex.GetHashCode() ^ hashWithDeviceType;

			GC.KeepAlive(this);

			return hash;
		}

		public int DeviceIndex
		{
			set
			{
				m_deviceIndex = value;
			}
		}

		public DeviceKind? DeviceType
		{
			set
			{
				m_deviceType = value;
			}
		}

		public string ModelDirectory
		{
			set
			{
				m_modelDirectory = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(DetectAnomalies2ModelId rhs)
		{
			m_modelDirectory = rhs.m_modelDirectory;
			m_deviceType = rhs.m_deviceType;
			m_deviceIndex = rhs.m_deviceIndex;
		}
	}

	[DebuggerDisplay("ModelDirectory={ModelDirectory}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
	public partial class DetectFeaturesModelId
	{
		/// <summary>
		/// Identifying fields, compared and hashed by the same rules as the anomaly model ids.
		/// </summary>
		private string m_modelDirectory;
		private DeviceKind? m_deviceType;
		private int m_deviceIndex;

		public DetectFeaturesModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex)
		{
			m_modelDirectory = modelDirectory;
			m_deviceType = deviceType;
			m_deviceIndex = deviceIndex;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DetectFeaturesModelId lhs, DetectFeaturesModelId rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DetectFeaturesModelId other)
		{
			if (other == null)
			{
				return false;
			}

			bool tmp = false;

			if (m_modelDirectory.Equals(other.m_modelDirectory))
			{
				if (m_deviceType.Equals(other.m_deviceType))
				{
					var tmpDeviceIndex = m_deviceIndex;

					if (tmpDeviceIndex.Equals(other.m_deviceIndex))
					{
						tmp = true;
					}
				}
			}

			GC.KeepAlive(this);
			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				GC.KeepAlive(this);
				return false;
			}

			return Equals((DetectFeaturesModelId)obj);
		}

		/// <summary>
		/// Combined with XOR, so swapping two equal hashes leaves the result unchanged.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpDeviceIndex = m_deviceIndex;
			var hashWithDeviceType = m_modelDirectory.GetHashCode() ^ m_deviceType.GetHashCode();
			var hash = tmpDeviceIndex.GetHashCode() ^ hashWithDeviceType;

			GC.KeepAlive(this);

			return hash;
		}

		public int DeviceIndex
		{
			set
			{
				m_deviceIndex = value;
			}
		}

		public DeviceKind? DeviceType
		{
			set
			{
				m_deviceType = value;
			}
		}

		public string ModelDirectory
		{
			set
			{
				m_modelDirectory = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(DetectFeaturesModelId rhs)
		{
			m_modelDirectory = rhs.m_modelDirectory;
			m_deviceType = rhs.m_deviceType;
			m_deviceIndex = rhs.m_deviceIndex;
		}
	}

	[DebuggerDisplay("Opacity={Opacity}, Thickness={Thickness}, Filled={Filled}, PointShape={PointShape}, PointSize={PointSize}")]
	public partial class DrawingStyle
	{
		/// <summary>
		/// Six drawing settings. Opacity, Thickness and Filled also have getters; the rest are
		/// write-only here.
		/// </summary>
		private DrawingMode m_drawingMode;
		private float m_opacity;
		private float m_thickness;
		private bool m_filled;
		private PointShape? m_pointShape;
		private float m_pointSize;

		public DrawingStyle(DrawingMode drawingMode, float opacity, float thickness, [MarshalAs(UnmanagedType.U1)] bool filled, PointShape? pointShape, float pointSize)
		{
			m_drawingMode = drawingMode;
			m_opacity = opacity;
			m_thickness = thickness;
			m_filled = filled;
			m_pointShape = pointShape;
			m_pointSize = pointSize;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DrawingStyle lhs, DrawingStyle rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DrawingStyle other)
		{
			if (other == null)
			{
				return false;
			}

			bool tmp = false;

			if (m_drawingMode.Equals(other.m_drawingMode))
			{
				var tmpOpacity = m_opacity;

				if (tmpOpacity.Equals(other.m_opacity))
				{
					var tmpThickness = m_thickness;

					if (tmpThickness.Equals(other.m_thickness))
					{
						var tmpFilled = m_filled;

						if (tmpFilled.Equals(other.m_filled))
						{
							if (m_pointShape.Equals(other.m_pointShape))
							{
								var tmpPointSize = m_pointSize;

								if (tmpPointSize.Equals(other.m_pointSize))
								{
									tmp = true;
								}
							}
						}
					}
				}
			}

			GC.KeepAlive(this);
			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				return false;
			}

			return Equals((DrawingStyle)obj);
		}

		/// <summary>
		/// XOR of the six field hashes. Filled contributes 1 or 0, and a null point shape
		/// contributes 0.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpOpacity = m_opacity;
			var tmpThickness = m_thickness;
			var tmpFilled = m_filled;
			var tmpPointSize = m_pointSize;
			var hashWithPointShape = m_drawingMode.GetHashCode() ^ m_pointShape.GetHashCode();
			var hashWithPointSize = tmpPointSize.GetHashCode() ^ hashWithPointShape;
			var hashWithFilled = tmpFilled.GetHashCode() ^ hashWithPointSize;
			var hashWithThickness = tmpThickness.GetHashCode() ^ hashWithFilled;
			var hash = tmpOpacity.GetHashCode() ^ hashWithThickness;

			GC.KeepAlive(this);

			return hash;
		}

		public DrawingMode DrawingMode
		{
			set
			{
				m_drawingMode = value;
			}
		}

		/// <summary>
		/// Unlike most settings here, this one has a getter, so callers can read it back.
		/// </summary>
		public bool Filled
		{
			get
			{
				return m_filled;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_filled = value;
			}
		}

		public float Opacity
		{
			get
			{
				return m_opacity;
			}
			set
			{
				m_opacity = value;
			}
		}

		public PointShape? PointShape
		{
			set
			{
				m_pointShape = value;
			}
		}

		public float PointSize
		{
			set
			{
				m_pointSize = value;
			}
		}

		public float Thickness
		{
			get
			{
				return m_thickness;
			}
			set
			{
				m_thickness = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(DrawingStyle rhs)
		{
			m_drawingMode = rhs.m_drawingMode;
			m_opacity = rhs.m_opacity;
			m_thickness = rhs.m_thickness;
			m_filled = rhs.m_filled;
			m_pointShape = rhs.m_pointShape;
			m_pointSize = rhs.m_pointSize;
		}
	}

	[DebuggerDisplay("Radius={Radius}, Threshold={Threshold}, Hysteresis={Hysteresis}")]
	public partial class DynamicThresholdParams
	{
		/// <summary>
		/// Five threshold settings. Radius is nullable, and the other four always hold a value.
		/// </summary>
		private Polarity m_polarity;
		private BlobThresholdReferenceMethod m_method;
		private int? m_radius;
		private int m_threshold;
		private int m_hysteresis;

		public DynamicThresholdParams(Polarity polarity, BlobThresholdReferenceMethod method, int? radius, int threshold, int hysteresis)
		{
			m_polarity = polarity;
			m_method = method;
			m_radius = radius;
			m_threshold = threshold;
			m_hysteresis = hysteresis;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(DynamicThresholdParams lhs, DynamicThresholdParams rhs)
		{
			return (lhs == null ? rhs == null : lhs.Equals(rhs));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(DynamicThresholdParams other)
		{
			if (other == null)
			{
				return false;
			}

			bool tmp = false;

			if (m_polarity.Equals(other.m_polarity))
			{
				if (m_method.Equals(other.m_method))
				{
					// A null radius equals only another null radius, so null and 0 are different
					// here.
					if (m_radius.Equals(other.m_radius))
					{
						var tmpThreshold = m_threshold;

						if (tmpThreshold.Equals(other.m_threshold))
						{
							var tmpHysteresis = m_hysteresis;

							if (tmpHysteresis.Equals(other.m_hysteresis))
							{
								tmp = true;
							}
						}
					}
				}
			}

			GC.KeepAlive(this);
			return tmp;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var objType = obj.GetType();

			if (this.GetType() != objType)
			{
				return false;
			}

			return Equals((DynamicThresholdParams)obj);
		}

		/// <summary>
		/// A null radius hashes to 0, the same as radius 0, so those two collide even though Equals
		/// separates them. Equal values also cancel: threshold 10 and hysteresis 10 give 10 ^ 10 =
		/// 0.
		/// </summary>
		public override int GetHashCode()
		{
			var tmpThreshold = m_threshold;
			var tmpHysteresis = m_hysteresis;
			var hashWithPolarity = m_method.GetHashCode() ^ m_polarity.GetHashCode();
			var hashWithRadius = m_radius.GetHashCode() ^ hashWithPolarity;
			var hashWithHysteresis = tmpHysteresis.GetHashCode() ^ hashWithRadius;
			var hash = tmpThreshold.GetHashCode() ^ hashWithHysteresis;

			GC.KeepAlive(this);

			return hash;
		}

		public int Hysteresis
		{
			set
			{
				m_hysteresis = value;
			}
		}

		public BlobThresholdReferenceMethod Method
		{
			set
			{
				m_method = value;
			}
		}

		public Polarity Polarity
		{
			set
			{
				m_polarity = value;
			}
		}

		/// <summary>
		/// Null is a valid value and is kept distinct from 0 by Equals.
		/// </summary>
		public int? Radius
		{
			set
			{
				m_radius = value;
			}
		}

		public int Threshold
		{
			set
			{
				m_threshold = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(DynamicThresholdParams rhs)
		{
			m_polarity = rhs.m_polarity;
			m_method = rhs.m_method;
			m_radius = rhs.m_radius;
			m_threshold = rhs.m_threshold;
			m_hysteresis = rhs.m_hysteresis;
		}
	}
}
