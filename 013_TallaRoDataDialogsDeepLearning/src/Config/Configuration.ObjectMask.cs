/*
 * Represents a training object whose shape is a region-type RoiShape. Point hit-testing and the
 * bounding box both pass Mask.Region to SELRIREN. InitFromTrainingObjectData builds the mask from
 * an ObjectMaskData region, or for any other data from a region sized to the parent element's
 * image. Clone clones the mask but does not carry over FileName. Dispose releases the mask, and
 * ObjectMaskData likewise disposes its region.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using BravaRex;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
	[DebuggerDisplay("Class: {Class} Score: {Score} BoundingRectangle: {BoundingRectangle}")]
	public class ObjectMask : TrainingObject
	{
		public RoiShape Mask { get; set; }

		public Rectangle2D BoundingRectangle { get; set; }

		[XmlIgnore]
		public string FileName { get; set; }

		/// <summary>
		/// Mask must already be set, normally by InitFromTrainingObjectData, or reading Mask.Region
		/// throws.
		/// </summary>
		internal override bool ContainsPoint(float x, float y)
		{
			bool containsPoint;
			SELRIREN.TestPointInRegion(new Point2D(x, y), Mask.Region, out containsPoint);
			return containsPoint;
		}

		public Box BoundingBoxForGUITests
		{
			get
			{
				Box box = new Box();
				SELRIREN.RegionBoundingBox(Mask.Region, ref box);
				return box;
			}
		}

		public override TrainingObject Clone()
		{
			return new ObjectMask {
				Mask = (RoiShape) Mask.Clone(),
				BoundingRectangle = BoundingRectangle,
				Class = Class,
				Score = Score,
				Parent = Parent
			};
		}

		/// <summary>
		/// Parent must be set first, because the fallback region takes its size from
		/// Parent.Element.ImageSize.
		/// </summary>
		public override void InitFromTrainingObjectData(TrainingObjectData data)
		{
			TrainingElement element = Parent.Element;

			Mask = new RoiShape(RoiShape.Type.Region);

			if (data is ObjectMaskData objectMaskData)
				Mask.Set(new Region(objectMaskData.Region));
			else
				Mask.Set(new Region(element.ImageSize.Width, element.ImageSize.Height));

		}

		public override void Dispose()
		{
			Mask?.Dispose();
		}
	}

	public class ObjectMaskData : TrainingObjectData
	{

		public Region Region { get; set; }

		public ObjectMaskData() { }
		public ObjectMaskData(Region region)
		{

			Region = region;
		}

		public override void Dispose()
		{
			Region?.Dispose();
		}
	}
}
