/*
 * Converts Amr values into a View2DBoxPrimitive for drawing, and supports only that direction:
 * CheckConversionTo reports NonSupported, and both ConvertToAmr methods throw
 * NotSupportedException. CheckConversionFrom decides which Amr types are accepted. ConvertFromAmr
 * unwraps one conditional or optional layer and sends structs to SetStructData, lists to
 * SetArrayData and unions to SetUnionData. SetArrayData picks the array primitive kind from the
 * item type name and gives LoadArrayData a per-item lambda that fills one slot. LoadArrayData
 * sizes the array first and skips nil entries; for pass/fail primitives it records the source
 * index of each slot, then refreshes the status color.
 */
using System;
using HMI.Controls;
using VideoBoxBase;

namespace HMI.Data
{
	/// <summary>
	/// Amr to View2DBoxPrimitive converter.
	/// </summary>
	internal class View2DPrimitiveConverter : IAmrConverter
	{
		/// <summary>
		/// Gets the type of primitive.
		/// </summary>
		public virtual Type GetConverterType()
		{
			return typeof(View2DBoxPrimitive);
		}

		/// <summary>
		/// Gets the type name.
		/// </summary>
		public string GetTypeName()
		{
			return "Primitive2DData";
		}

		/// <summary>
		/// Determines whether data object should be disposed after publish.
		/// </summary>
		/// <param name="data">The data object.</param>
		/// <returns><b>true</b> if data object should be disposed; otherwise <b>false</b>.</returns>
		public bool ShouldDispose(object data)
		{
			// Returns false for every input, so data converted here is never marked for disposal
			// after publishing.
			return false;
		}

		/// <summary>
		/// Removes exactly one Conditional or Optional layer from the root type and returns the
		/// inner item type, which may itself be an alias; callers therefore call GetRootType again
		/// before checking Kind. A type with no such layer comes back unchanged.
		/// </summary>
		protected static Amr.Type GetNonNillableType(Amr.Type type)
		{
			if (type.GetRootType().Kind == Amr.TypeKind.Conditional)
				type = type.GetRootType().asConditionalType().ItemType;
			else if (type.GetRootType().Kind == Amr.TypeKind.Optional)
				type = type.GetRootType().asOptionalType().ItemType;
			return type;
		}

		/// <summary>
		/// Loads data.
		/// </summary>
		private void LoadArrayData(View2DBoxPrimitive primitive, Amr.List list,
			VideoBoxPrimitiveType type, Action<int, Amr.Struct> op)
		{
			// The type kind of each element decides how slots are numbered: plain structs fill
			// slot i from item i, while nillable structs are packed so that nil entries leave no
			// gaps.
			int count = list.Count;
			Amr.Type itemType = list.ItemType.GetRootType();
			View2DBoxPassFailPrimitive passFailPrimitive = primitive as View2DBoxPassFailPrimitive;
			// No element can be nil here, so the array size equals the list count and slot numbers
			// match list positions.
			if (itemType.Kind == Amr.TypeKind.Struct)
			{
				primitive.SetArrayItemsCount(type, count);
				for (int i = 0; i < count; ++i)
					op(i, list[i].asStruct());
				// No index buffer is filled on this path. The pass/fail primitive's indices are
				// reset instead, and its status color is updated only after all items are written.
				if (passFailPrimitive != null)
				{
					passFailPrimitive.ResetArrayItemIndices();
					passFailPrimitive.UpdateStatusColor();
				}
				return;
			}
			else if (itemType.Kind == Amr.TypeKind.Conditional || itemType.Kind == Amr.TypeKind.Optional)
			{
				// A nillable item whose inner type is not a struct falls through to the reset at
				// the end.
				if (GetNonNillableType(itemType).GetRootType().Kind == Amr.TypeKind.Struct)
				{
					// A first pass counts non-nil entries so the primitive's array can be sized
					// before any item is written. For example, [A, nil, B] gives filledCount 2,
					// and A and B then go to slots 0 and 1.
					int filledCount = 0;
					int i;
					for (i = 0; i < count; ++i)
					{
						if (!list[i].IsNil)
							++filledCount;
					}
					primitive.SetArrayItemsCount(type, filledCount);
					if (passFailPrimitive == null)
					{
						// The counter is reused as the next write slot, so it must restart at zero
						// after the counting pass.
						filledCount = 0;
						if (itemType.Kind == Amr.TypeKind.Conditional)
						{
							for (i = 0; i < count; ++i)
							{
								if (!list[i].IsNil)
									op(filledCount++, list[i].asConditional().Value.asStruct());
							}
						}
						else
						{
							for (int i2 = 0; i2 < count; ++i2)
							{
								if (!list[i2].IsNil)
									op(filledCount++, list[i2].asOptional().Value.asStruct());
							}
						}
					}
					else
					{
						// The buffer maps each packed slot back to its position in the source
						// list. For [nil, A, B] it holds {1, 2}, so the pass/fail logic can relate
						// a slot to the original element.
						int[] indices = passFailPrimitive.InitArrayItemIndicesBuffer(filledCount);
						filledCount = 0;
						for (int j = 0; j < count; ++j)
						{
							if (!list[j].IsNil)
							{
								indices[filledCount] = j;
								if (itemType.Kind == Amr.TypeKind.Conditional)
									op(filledCount, list[j].asConditional().Value.asStruct());
								else
									op(filledCount, list[j].asOptional().Value.asStruct());
								++filledCount;
							}
						}
						// The status color is refreshed only after every slot and index has been
						// written.
						passFailPrimitive.UpdateStatusColor();
					}
					return;
				}
			}
			// Reached for any other item kind, and for a nillable list whose inner type is not a
			// struct. The primitive is cleared instead of an exception being thrown.
			primitive.ResetPrimitive();
		}

		/// <summary>
		/// Chooses the single-shape setter from the struct's type name and reads fields mostly by
		/// position, so each case depends on that type's field order. Nested points are read as (x,
		/// y) from fields 0 and 1.
		/// </summary>
		private void SetStructData(View2DBoxPrimitive primitive, Amr.Struct str)
		{
			switch (str.TypeName)
			{
				case "Box":
					primitive.SetBox(
						str[0].asInt().Value,
						str[1].asInt().Value,
						str[2].asInt().Value,
						str[3].asInt().Value
						);
					break;
				case "Circle2D":
					{
						var centerStr = str[0].asStruct();
						primitive.SetCircle(
							centerStr[0].asReal().Value,
							centerStr[1].asReal().Value,
							str[1].asReal().Value
							);
					}
					break;
				// Field 1 is passed last, after fields 2 and 3. The same order is used for
				// Rectangle2D and for the rectangle inside labeled types.
				case "Ellipse2D":
					{
						var centerStr = str[0].asStruct();
						primitive.SetEllipse(
							centerStr[0].asReal().Value,
							centerStr[1].asReal().Value,
							str[2].asReal().Value,
							str[3].asReal().Value,
							str[1].asReal().Value
							);
					}
					break;
				case "Ring2D":
					{
						var centerStr = str[0].asStruct();
						primitive.SetRing(
							centerStr[0].asReal().Value,
							centerStr[1].asReal().Value,
							str[1].asReal().Value,
							str[2].asReal().Value
							);
					}
					break;
				case "Arc2D":
					{
						var centerStr = str[0].asStruct();
						primitive.SetArc(
							centerStr[0].asReal().Value,
							centerStr[1].asReal().Value,
							str[1].asReal().Value,
							str[2].asReal().Value,
							str[3].asReal().Value
							);
					}
					break;
				case "Rectangle2D":
					{
						var centerStr = str[0].asStruct();
						primitive.SetRectangle(
							centerStr[0].asReal().Value,
							centerStr[1].asReal().Value,
							str[2].asReal().Value,
							str[3].asReal().Value,
							str[1].asReal().Value
							);
					}
					break;
				case "ShapeRegionDeprecated":
					{
						// Fields are read by name here. Field 0 of the frame is its top-left
						// point, and the Mask enum's selected value is cast directly to
						// ShapeRegionType.
						var frameStruct = str["Frame"].asStruct();
						var topLeftStruct = frameStruct[0].asStruct();
						var type = (ShapeRegionType)str["Mask"].asEnum().SelectedValue;
						primitive.SetShapeRegion(
							(float)topLeftStruct[0].asReal().Value,
							(float)topLeftStruct[1].asReal().Value,
							(float)frameStruct[2].asReal().Value,
							(float)frameStruct[3].asReal().Value,
							(float)frameStruct[1].asReal().Value,
							type
							);
					}
					break;
				case "CoordinateSystem2D":
					{
						var pointStr = str[0].asStruct();
						primitive.SetCoordinateSystem(
							pointStr[0].asReal().Value,
							pointStr[1].asReal().Value,
							str[1].asReal().Value,
							str[2].asReal().Value
							);
					}
					break;
				// These three struct types are all drawn the same way, as a segment from the start
				// point in field 0 to the end point in field 1.
				case "Stripe1D":
				case "Segment2D":
				case "Gap1D":
					{
						var startPointStr = str[0].asStruct();
						var endPointStr = str[1].asStruct();
						primitive.SetSegment(
							startPointStr[0].asReal().Value,
							startPointStr[1].asReal().Value,
							endPointStr[0].asReal().Value,
							endPointStr[1].asReal().Value
							);
					}
					break;
				case "Point2D":
					primitive.SetPoint(
						(float)str[0].asReal().Value,
						(float)str[1].asReal().Value
						);
					break;
				// Location uses the integer overload of SetPoint, while Point2D casts its reals to
				// float.
				case "Location":
					primitive.SetPoint(
						str[0].asInt().Value,
						str[1].asInt().Value
						);
					break;
				// Only the nested Point field of these types is drawn.
				case "Edge1D":
				case "Ridge1D":
					{
						var pointStr = str["Point"].asStruct();
						primitive.SetPoint(
							(float)pointStr[0].asReal().Value,
							(float)pointStr[1].asReal().Value
							);
					}
					break;
				case "Line2D":
					primitive.SetLine(
						(float)str[0].asReal().Value,
						(float)str[1].asReal().Value,
						(float)str[2].asReal().Value
						);
					break;
				case "Region":
					{
						int frameWidth = str["FrameWidth"].asInt().Value;
						int frameHeight = str["FrameHeight"].asInt().Value;
						var data = str["Data"].asBlob();

						// A blob holds either a native pointer or a managed byte array. When only
						// the array is present, it is pinned with fixed for the length of the
						// call. Otherwise the pointer is passed as is, and it can be zero if the
						// blob holds neither.
						unsafe
						{
							if (data.Pointer == IntPtr.Zero && data.Data != null)
							{
								fixed (byte* ptr = data.Data)
									primitive.SetRegion(frameWidth, frameHeight, ptr, (int)data.Size);
							}
							else
								primitive.SetRegion(frameWidth, frameHeight, data.Pointer.ToPointer(), (int)data.Size);
						}
					}
					break;
				case "Path":
					{
						var points = str["Points"].asBlob();
						var closed = str["Closed"].asBool().Value;
						unsafe
						{
							// Follows the same pinning rule as Region: the managed points array is
							// pinned only when there is no native pointer.
							if (points.Pointer == IntPtr.Zero && points.Data != null)
							{
								fixed (byte* ptr = points.Data)
									primitive.SetPath(ptr, (int)points.Size, closed);
							}
							else
								primitive.SetPath(points.Pointer.ToPointer(), (int)points.Size, closed);
						}
					}
					break;
				case "StringLabel":
					{
						var text = str["Text"].asString();
						var positionStruct = str["Position"].asStruct();
						// The position is read with asFloat rather than asReal, unlike the other
						// point fields.
						primitive.SetStringLabel(
							positionStruct[0].asFloat().Value,
							positionStruct[1].asFloat().Value,
							text.Value
						);
					}
					break;
				case "OcrResult":
					{
						var rectStr = str["Box"].asStruct();
						var text = str["Value"].asString();
						var centerStr = rectStr[0].asStruct();
						primitive.SetLabeledRectangle(
							(float)centerStr[0].asReal().Value,
							(float)centerStr[1].asReal().Value,
							(float)rectStr[2].asReal().Value,
							(float)rectStr[3].asReal().Value,
							(float)rectStr[1].asReal().Value,
							text.Value
						);
					}
					break;
				case "ClassifiedRectangle":
					{
						var rectStr = str["Rectangle"].asStruct();
						var text = str["ClassName"].asString().Value;
						var score = str["Score"].asReal().Value;
						var centerStr = rectStr[0].asStruct();
						// The class name goes on one line and the score, as a percentage with one
						// decimal, on the next. ClassName "bolt" with Score 0.873 gives
						// "bolt\r\n87.3%".
						text = String.Format("{0}\r\n{1:F1}%", text, score * 100);
						primitive.SetLabeledRectangle(
							(float)centerStr[0].asReal().Value,
							(float)centerStr[1].asReal().Value,
							(float)rectStr[2].asReal().Value,
							(float)rectStr[3].asReal().Value,
							(float)rectStr[1].asReal().Value,
							text
						);
					}
					break;
				case "Object2D":
					{
						var rectStr = str["Match"].asStruct();
						var score = str["Score"].asReal().Value;
						var centerStr = rectStr[0].asStruct();
						// Only the score is shown. Score 0.5 gives "50.0%".
						var text = String.Format("{0:F1}%", score * 100);
						primitive.SetLabeledRectangle(
							(float)centerStr[0].asReal().Value,
							(float)centerStr[1].asReal().Value,
							(float)rectStr[2].asReal().Value,
							(float)rectStr[3].asReal().Value,
							(float)rectStr[1].asReal().Value,
							text
						);
					}
					break;
				case "Heatmap":
					{
						var imageStr = str["Image"].asStruct();
						int frameWidth = imageStr["Width"].asInt().Value;
						int frameHeight = imageStr["Height"].asInt().Value;
						int frameChannels = imageStr["Depth"].asInt().Value;
						ImagePixelType pixelType = (ImagePixelType)imageStr["Type"].asEnum().SelectedValue;
						int pitch = imageStr["Pitch"].asInt().Value;
						var data = imageStr["Data"].asBlob();
						int lowerThreshold = str["LowerThreshold"].asInt().Value;
						int middleThreshold = str["MiddleThreshold"].asInt().Value;
						int upperThreshold = str["UpperThreshold"].asInt().Value;
						// Rejects bad dimensions and blobs too short for frameHeight whole rows,
						// using integer division. Width 640, height 480, pitch 640 and Size 300000
						// give 468 rows, fewer than 480, so an empty 0x0 Mono8 heatmap is set
						// while the given thresholds are kept.
						if (frameWidth <= 0 || frameHeight <= 0 || pitch <= 0 || (int)(data.Size / pitch) < frameHeight)
						{
							primitive.SetHeatmap(0, 0, 1, ImagePixelType.Mono8, 0, IntPtr.Zero,
								lowerThreshold, middleThreshold, upperThreshold);
						}
						else if (data.Pointer != IntPtr.Zero)
						{
							// A native pointer is preferred whenever one is present. Otherwise the
							// managed array overload is used.
							primitive.SetHeatmap(frameWidth, frameHeight, frameChannels, pixelType, pitch, data.Pointer,
								lowerThreshold, middleThreshold, upperThreshold);
						}
						else
						{
							primitive.SetHeatmap(frameWidth, frameHeight, frameChannels, pixelType, pitch, data.Data,
								lowerThreshold, middleThreshold, upperThreshold);
						}
					}
					break;
				default:
					// An unknown struct name throws, so this switch and the name list in
					// CheckConversionFrom must be kept in step.
					throw new BadAmrConversionException(this, str);
			}
		}

		/// <summary>
		/// A union is accepted only when its selected value is a struct, which is then drawn
		/// exactly as if the struct had been passed directly. A null value or a non-struct value
		/// throws.
		/// </summary>
		private void SetUnionData(View2DBoxPrimitive primitive, Amr.Union data)
		{
			var value = data.Value;
			if (value != null && value.TypeKind == Amr.TypeKind.Struct)
			{
				SetStructData(primitive, value.asStruct());
				return;
			}
			throw new BadAmrConversionException(this, data);
		}

		private void SetArrayData(View2DBoxPrimitive primitive, Amr.List list)
		{
			int count = list.Count;
			// The item count is checked against the shared limit before anything is written to the
			// primitive.
			if (count < 0 || count > VideoBoxPrimitive.MaxArrayItems)
				throw new InvalidOperationException("Too many items in View2DBox array primitive.");

			// The item type is unwrapped, so the name switch below sees the inner struct name for
			// lists of conditional or optional items.
			var itemType = GetNonNillableType(list.ItemType);
			if (itemType.GetRootType().Kind != Amr.TypeKind.Struct)
			{
				// A list whose items are not structs clears the primitive rather than throwing.
				primitive.ResetPrimitive();
				return;
			}

			switch (itemType.Name)
			{
				case "Box":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.BoxArray,
						(i, str) => primitive.SetBoxArrayItem(i,
							str[0].asInt().Value,
							str[1].asInt().Value,
							str[2].asInt().Value,
							str[3].asInt().Value
							));
					break;
				case "Circle2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.CircleArray,
						(i, str) =>
						{
							var centerStr = str[0].asStruct();
							primitive.SetCircleArrayItem(i,
								centerStr[0].asReal().Value,
								centerStr[1].asReal().Value,
								str[1].asReal().Value
								);
						}
						);
					break;
				case "Ellipse2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.EllipseArray,
						(i, str) =>
						{
							var centerStr = str[0].asStruct();
							primitive.SetEllipseArrayItem(i,
								centerStr[0].asReal().Value,
								centerStr[1].asReal().Value,
								str[2].asReal().Value,
								str[3].asReal().Value,
								str[1].asReal().Value
								);
						}
						);
					break;
				case "Ring2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.RingArray,
						(i, str) =>
						{
							var centerStr = str[0].asStruct();
							primitive.SetRingArrayItem(i,
								centerStr[0].asReal().Value,
								centerStr[1].asReal().Value,
								str[1].asReal().Value,
								str[2].asReal().Value
								);
						}
						);
					break;
				case "Arc2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.ArcArray,
						(i, str) =>
						{
							var centerStr = str[0].asStruct();
							primitive.SetArcArrayItem(i,
								centerStr[0].asReal().Value,
								centerStr[1].asReal().Value,
								str[1].asReal().Value,
								str[2].asReal().Value,
								str[3].asReal().Value
								);
						}
						);
					break;
				case "Rectangle2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.RectangleArray,
						(i, str) =>
						{
							var centerStr = str[0].asStruct();
							primitive.SetRectangleArrayItem(i,
								centerStr[0].asReal().Value,
								centerStr[1].asReal().Value,
								str[2].asReal().Value,
								str[3].asReal().Value,
								str[1].asReal().Value
								);
						}
						);
					break;
				case "ShapeRegionDeprecated":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.ShapeRegionArray,
						(i, str) =>
						{
							var frameStruct = str["Frame"].asStruct();
							var topLeftStruct = frameStruct[0].asStruct();
							var type = (ShapeRegionType)str["Mask"].asEnum().SelectedValue;
							primitive.SetShapeRegionArrayItem(i,
								(float)topLeftStruct[0].asReal().Value,
								(float)topLeftStruct[1].asReal().Value,
								(float)frameStruct[2].asReal().Value,
								(float)frameStruct[3].asReal().Value,
								(float)frameStruct[1].asReal().Value,
								type
								);
						}
						);
					break;
				case "CoordinateSystem2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.CoordinateSystemArray,
						(i, str) =>
						{
							var pointStr = str[0].asStruct();
							primitive.SetCoordinateSystemArrayItem(i,
								(float)pointStr[0].asReal().Value,
								(float)pointStr[1].asReal().Value,
								(float)str[1].asReal().Value,
								(float)str[2].asReal().Value
								);
						}
						);
					break;
				case "Stripe1D":
				case "Segment2D":
				case "Gap1D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.SegmentArray,
						(i, str) =>
						{
							var startPointStr = str[0].asStruct();
							var endPointStr = str[1].asStruct();
							primitive.SetSegmentArrayItem(i,
								startPointStr[0].asReal().Value,
								startPointStr[1].asReal().Value,
								endPointStr[0].asReal().Value,
								endPointStr[1].asReal().Value
								);
						}
						);
					break;
				case "Point2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.PointArray,
						(i, str) => primitive.SetPointArrayItem(i,
							(float)str[0].asReal().Value,
							(float)str[1].asReal().Value
							));
					break;
				case "Location":
					// Location, Point2D, Edge1D and Ridge1D all fill PointArray. They differ only
					// in how the coordinates are read.
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.PointArray,
						(i, str) => primitive.SetPointArrayItem(i,
							str[0].asInt().Value,
							str[1].asInt().Value
							));
					break;
				case "Edge1D":
				case "Ridge1D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.PointArray,
						(i, str) =>
						{
							var pointStr = str["Point"].asStruct();
							primitive.SetPointArrayItem(i,
								(float)pointStr[0].asReal().Value,
								(float)pointStr[1].asReal().Value
								);
						}
						);
					break;
				case "Line2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.LineArray,
						(i, str) => primitive.SetLineArrayItem(i,
							(float)str[0].asReal().Value,
							(float)str[1].asReal().Value,
							(float)str[2].asReal().Value
							));
					break;
				case "Region":
					// Region lists have a tighter cap of 5000, checked before loading, because
					// each item carries its own blob.
					if (list.Count > 5000)
						throw new InvalidOperationException("Too many items in View2DBox Region array primitive.");
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.RegionArray,
						(i, str) =>
						{
							int frameWidth = str["FrameWidth"].asInt().Value;
							int frameHeight = str["FrameHeight"].asInt().Value;
							var data = str["Data"].asBlob();
							unsafe
							{
								// Each region blob is pinned or passed by pointer separately,
								// following the same rule as the single Region case.
								if (data.Pointer == IntPtr.Zero && data.Data != null)
								{
									fixed (byte* ptr = data.Data)
										primitive.SetRegionArrayItem(i, frameWidth, frameHeight, ptr, (int)data.Size);
								}
								else
									primitive.SetRegionArrayItem(i, frameWidth, frameHeight, data.Pointer.ToPointer(), (int)data.Size);
							}
						}
						);
					break;
				case "Path":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.PathArray,
						(i, str) =>
						{
							var points = str["Points"].asBlob();
							bool closed = str["Closed"].asBool().Value;
							unsafe
							{
								if (points.Pointer == IntPtr.Zero && points.Data != null)
								{
									fixed (byte* ptr = points.Data)
										primitive.SetPathArrayItem(i, ptr, (int)points.Size, closed);
								}
								else
									primitive.SetPathArrayItem(i, points.Pointer.ToPointer(), (int)points.Size, closed);
							}
						}
						);
					break;
				case "StringLabel":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.StringLabelArray,
						(i, str) =>
						{
							var text = str["Text"].asString();
							var positionStruct = str["Position"].asStruct();
							primitive.SetStringLabelArrayItem(i,
								positionStruct[0].asFloat().Value,
								positionStruct[1].asFloat().Value,
								text.Value);
						}
						);
					break;
				case "OcrResult":
					// OcrResult, ClassifiedRectangle and Object2D share LabeledRectangleArray and
					// differ only in the label text.
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.LabeledRectangleArray,
						(i, str) =>
						{
							var rectStr = str["Box"].asStruct();
							var text = str["Value"].asString();
							var centerStr = rectStr[0].asStruct();
							primitive.SetLabeledRectangleArrayItem(i,
								(float)centerStr[0].asReal().Value,
								(float)centerStr[1].asReal().Value,
								(float)rectStr[2].asReal().Value,
								(float)rectStr[3].asReal().Value,
								(float)rectStr[1].asReal().Value,
								text.Value);
						}
						);
					break;
				case "ClassifiedRectangle":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.LabeledRectangleArray,
						(i, str) =>
						{
							var rectStr = str["Rectangle"].asStruct();
							var text = str["ClassName"].asString().Value;
							var score = str["Score"].asReal().Value;
							var centerStr = rectStr[0].asStruct();
							text = String.Format("{0}\r\n{1:F1}%", text, score * 100);
							primitive.SetLabeledRectangleArrayItem(i,
								(float)centerStr[0].asReal().Value,
								(float)centerStr[1].asReal().Value,
								(float)rectStr[2].asReal().Value,
								(float)rectStr[3].asReal().Value,
								(float)rectStr[1].asReal().Value,
								text);
						}
						);
					break;
				case "Object2D":
					LoadArrayData(primitive, list, VideoBoxPrimitiveType.LabeledRectangleArray,
						(i, str) =>
						{
							var rectStr = str["Match"].asStruct();
							var score = str["Score"].asReal().Value;
							var centerStr = rectStr[0].asStruct();
							var text = String.Format("{0:F1}%", score * 100);
							primitive.SetLabeledRectangleArrayItem(i,
								(float)centerStr[0].asReal().Value,
								(float)centerStr[1].asReal().Value,
								(float)rectStr[2].asReal().Value,
								(float)rectStr[3].asReal().Value,
								(float)rectStr[1].asReal().Value,
								text);
						}
						);
					break;
				default:
					// An item type name not listed here throws, even though CheckConversionFrom
					// accepted the list.
					throw new BadAmrConversionException(this, list);
			}
		}
		/// <summary>
		/// Reports no support in this direction, which matches the two methods below that throw.
		/// </summary>
		public AmrConversionMode CheckConversionTo(Amr.Type type)
		{
			return AmrConversionMode.NonSupported;
		}

		public void ConvertToAmr(object sourceData, ref Amr.Data destinationData)
		{
			throw new NotSupportedException();
		}

		public Amr.Data ConvertToDefaultAmr(object data)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Checks run in order. First one nillable layer is removed. A union named ShapeRegion is
		/// then accepted without checking its members, and a Heatmap struct is accepted only as a
		/// single value.
		/// </summary>
		public AmrConversionMode CheckConversionFrom(Amr.Type type)
		{
			type = GetNonNillableType(type);
			if (type.GetRootType().Kind == Amr.TypeKind.Union &&
				type.Name == "ShapeRegion")
			{
				return AmrConversionMode.Full;
			}
			// This check comes before lists are unwrapped. A list of Heatmap therefore reaches the
			// switch, which does not name Heatmap, and is reported as NonSupported.
			if (type.GetRootType().Kind == Amr.TypeKind.Struct && type.Name == "Heatmap")
				return AmrConversionMode.Full;
			// Only one list level is opened. A list of lists has a list item type, fails the
			// struct test, and is reported as NonSupported.
			if (type.GetRootType().Kind == Amr.TypeKind.List)
				type = GetNonNillableType(type.GetRootType().asListType().ItemsType);
			if (type.GetRootType().Kind != Amr.TypeKind.Struct)
				return AmrConversionMode.NonSupported;
			switch (type.Name)
			{
				case "Box":
				case "Circle2D":
				case "Stripe1D":
				case "Location":
				case "Object2D":
				case "Ellipse2D":
				case "Segment2D":
				case "OcrResult":
				case "Ring2D":
				case "Region":
				case "Edge1D":
				case "Line2D":
				case "Arc2D":
				case "Gap1D":
				case "Rectangle2D":
				case "StringLabel":
				case "ShapeRegionDeprecated":
				case "Point2D":
				case "Ridge1D":
				case "Path":
				case "CoordinateSystem2D":
				case "ClassifiedRectangle":
					return AmrConversionMode.Full;
				default:
					return AmrConversionMode.NonSupported;
			}
		}

		public bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData)
		{
			// The destination must already be a View2DBoxPrimitive, which is filled in place. Any
			// other object makes this cast throw InvalidCastException.
			var primitive = (View2DBoxPrimitive)destinationData;
			// Set nothing
			if (sourceData == null || sourceData.IsNil)
			{
				primitive.ResetPrimitive();
				return false;
			}
			// Only one wrapping layer is removed, matching how CheckConversionFrom unwraps types.
			if (sourceData.TypeKind == Amr.TypeKind.Conditional)
				sourceData = sourceData.asConditional().Value;
			else if (sourceData.TypeKind == Amr.TypeKind.Optional)
				sourceData = sourceData.asOptional().Value;
			switch (sourceData.TypeKind)
			{
				case Amr.TypeKind.Struct:
					SetStructData(primitive, sourceData.asStruct());
					break;
				case Amr.TypeKind.List:
					SetArrayData(primitive, sourceData.asList());
					break;
				case Amr.TypeKind.Union:
					SetUnionData(primitive, sourceData.asUnion());
					break;
				default:
					throw new BadAmrConversionException(this, sourceData);
			}
			// Returns false on every path. The destination reference is never replaced, only the
			// primitive's contents change.
			return false;
		}
	}
}
