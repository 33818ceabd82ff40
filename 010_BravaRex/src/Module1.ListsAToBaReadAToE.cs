#pragma warning disable 108
internal partial class Module1
{
  /// <summary>
  /// Writes a count-prefixed list of BarcodeLength values. The count is written once before the
  /// loop while the loop checks Count on every pass, so the list must not change during the write
  /// or the prefix will not match the elements that follow.
  /// </summary>
  internal static unsafe void bhl(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.BarcodeLength> collection)
  {
    // The count comes first so a reader knows how many elements follow; an empty list writes only
    // this integer.
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.BarcodeLength element = collection[count];
      // The native pointer is fetched again for each element, and nothing is written between
      // elements here, so they follow the count back to back.
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Reads a count-prefixed list of BarcodeGradingDiagnostic into an existing list and reuses that
  /// list rather than replacing it. Example: a list of 5 with a stored count of 3 loses its last 2
  /// items, then slots 0 to 2 are read in place; a list of 2 with a count of 4 keeps both, reads
  /// into them, then appends 2 more through bim.
  /// </summary>
  internal static unsafe void bhm(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.BarcodeGradingDiagnostic> collection)
  {
    // The list must exist because it is filled in place; a null list is rejected before anything
    // is read, so the stream is left untouched when this throws.
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    // This must be the count that the matching writer, bhn, put in front of the elements.
    int count = reader.ReadI32();
    // Only a list longer than the stored count is trimmed; shorter or equal lists keep every item
    // for reuse.
    if (collection.Count > count)
    {
      // Items are removed from the end so the kept items stay at indexes 0 to count-1. A negative
      // count never passes the break test, so the loop empties the list, and the read loop below
      // then does nothing.
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        // Stops as soon as the list has shrunk to exactly the stored count.
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    // Each pass takes exactly one element from the stream, whether it goes into an existing slot
    // or a new one, which keeps the elements aligned with the count.
    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.BarcodeGradingDiagnostic item = collection[i];
        // Because the argument is out, the serializer cannot use the value copied from the slot,
        // so the slot's old contents are replaced, not merged.
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out item);
        // Stores the value just read back at the same index.
        collection[i] = item;
        continue;
      }

      // Past the end of the list, bim reads the next element from the stream and it is appended,
      // so it lands at index i.
      BravaRex.BarcodeGradingDiagnostic value = global::Module1.bim(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer whose layout matches what bhm reads: the count, then each BarcodeGradingDiagnostic in
  /// order.
  /// </summary>
  internal static unsafe void bhn(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.BarcodeGradingDiagnostic> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.BarcodeGradingDiagnostic element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Same trim, reuse and append steps as bhm, for BarcodeGrades, but existing objects are filled
  /// in place instead of being replaced through out.
  /// </summary>
  internal static unsafe void bho(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.BarcodeGrades> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        // A null slot gets a fresh default instance so the serializer always has an object to
        // fill. The `??` works here only because BarcodeGrades is a reference type.
        BravaRex.BarcodeGrades item = (collection[i] ?? new BravaRex.BarcodeGrades());
        // Because item is passed without ref or out, this call can change only the object's
        // contents, so the stored instance is the one that was already in the slot or the one just
        // created.
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), item);
        collection[i] = item;
        continue;
      }

      // New elements come from bil, which creates its own instance and reads into it the same way.
      BravaRex.BarcodeGrades value = global::Module1.bil(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writes BarcodeGrades lists in the layout bho reads.
  /// </summary>
  internal static unsafe void bhp(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.BarcodeGrades> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.BarcodeGrades element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Reads BarcodeDetectionParams lists in the out form used by bhm: kept slots are overwritten and
  /// extra elements come from bik.
  /// </summary>
  internal static unsafe void bhq(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.BarcodeDetectionParams> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.BarcodeDetectionParams item = collection[i];
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out item);
        collection[i] = item;
        continue;
      }

      BravaRex.BarcodeDetectionParams value = global::Module1.bik(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer that matches bhq.
  /// </summary>
  internal static unsafe void bhr(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.BarcodeDetectionParams> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.BarcodeDetectionParams element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Reads Barcode lists. As in bho, a null slot is replaced by a new instance, but here the
  /// serializer receives the element by ref.
  /// </summary>
  internal static unsafe void bhs(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.Barcode> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.Barcode item = (collection[i] ?? new BravaRex.Barcode());
        // Through ref the serializer may fill the given instance or put another one in the
        // variable; storing item back keeps whichever one results.
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref item);
        collection[i] = item;
        continue;
      }

      // bij reads appended elements using the same ref form.
      BravaRex.Barcode value = global::Module1.bij(reader);
      collection.Add(value);
    }
  }

  internal static unsafe void bht(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.Barcode> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.Barcode element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// ArcFittingField lists follow the bhs pattern: null slots get new instances, elements are read
  /// by ref, and new elements come from bii.
  /// </summary>
  internal static unsafe void bhu(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.ArcFittingField> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.ArcFittingField item = (collection[i] ?? new BravaRex.ArcFittingField());
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref item);
        collection[i] = item;
        continue;
      }

      BravaRex.ArcFittingField value = global::Module1.bii(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer that matches bhu.
  /// </summary>
  internal static unsafe void bhv(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.ArcFittingField> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.ArcFittingField element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Arc2D lists use the out form, so kept slots are overwritten; new elements come from bih.
  /// </summary>
  internal static unsafe void bhw(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.Arc2D> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.Arc2D item = collection[i];
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out item);
        collection[i] = item;
        continue;
      }

      BravaRex.Arc2D value = global::Module1.bih(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer that matches bhw.
  /// </summary>
  internal static unsafe void bhx(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.Arc2D> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.Arc2D element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// AnyCameraModel lists follow bho: null slots get new instances that are filled by value, and
  /// new elements come from big.
  /// </summary>
  internal static unsafe void bhy(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.AnyCameraModel> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.AnyCameraModel item = (collection[i] ?? new BravaRex.AnyCameraModel());
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), item);
        collection[i] = item;
        continue;
      }

      BravaRex.AnyCameraModel value = global::Module1.big(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer that matches bhy.
  /// </summary>
  internal static unsafe void bhz(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.AnyCameraModel> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.AnyCameraModel element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// AnnotatedPoint2D lists use the out form; new elements come from bif.
  /// </summary>
  internal static unsafe void bia(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.AnnotatedPoint2D> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.AnnotatedPoint2D item = collection[i];
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out item);
        collection[i] = item;
        continue;
      }

      BravaRex.AnnotatedPoint2D value = global::Module1.bif(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer that matches bia.
  /// </summary>
  internal static unsafe void bib(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.AnnotatedPoint2D> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.AnnotatedPoint2D element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Anchor3D lists use the out form; new elements come from bie.
  /// </summary>
  internal static unsafe void bic(BravaRex.Amr.BinaryReader reader, global::System.Collections.Generic.IList<global::BravaRex.Anchor3D> collection)
  {
    if (collection == null)
    {
      throw new global::System.ArgumentNullException("collection");
    }

    int count = reader.ReadI32();
    if (collection.Count > count)
    {
      while (collection.Count > 0)
      {
        collection.RemoveAt(collection.Count - 1);
        if (collection.Count <= count)
        {
          break;
        }
      }
    }

    for (int i = 0; i < count; ++i)
    {
      if (i < collection.Count)
      {
        BravaRex.Anchor3D item = collection[i];
        BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out item);
        collection[i] = item;
        continue;
      }

      BravaRex.Anchor3D value = global::Module1.bie(reader);
      collection.Add(value);
    }
  }

  /// <summary>
  /// Writer that matches bic.
  /// </summary>
  internal static unsafe void bid(BravaRex.Amr.BinaryWriter writer, global::System.Collections.Generic.IList<global::BravaRex.Anchor3D> collection)
  {
    writer.WriteI32(collection.Count);

    for (int count = 0; count < collection.Count; count++)
    {
      BravaRex.Anchor3D element = collection[count];
      BravaRex.Serialization.Serializer.Write(writer.NativeWriter.ToPointer(), element);
    }
  }

  /// <summary>
  /// Reads one Anchor3D for bic's appends. Because val is passed out, the serializer must assign
  /// it, so the value returned is the one read, not the default created first.
  /// </summary>
  internal static unsafe global::BravaRex.Anchor3D bie(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Anchor3D val = new BravaRex.Anchor3D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.AnnotatedPoint2D bif(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.AnnotatedPoint2D val = new BravaRex.AnnotatedPoint2D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// Reads one AnyCameraModel for bhy. The new instance is passed by value, so the serializer fills
  /// that object and the same reference is returned.
  /// </summary>
  internal static unsafe global::BravaRex.AnyCameraModel big(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.AnyCameraModel val = new BravaRex.AnyCameraModel();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.Arc2D bih(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Arc2D val = new BravaRex.Arc2D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// Reads one ArcFittingField for bhu. Through ref the serializer sees the default instance and
  /// may keep it or replace it, and whatever is in val afterwards is returned.
  /// </summary>
  internal static unsafe global::BravaRex.ArcFittingField bii(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ArcFittingField val = new BravaRex.ArcFittingField();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// Uses the same ref form as bii, for the Barcode elements that bhs appends.
  /// </summary>
  internal static unsafe global::BravaRex.Barcode bij(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Barcode val = new BravaRex.Barcode();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// Out form, for the BarcodeDetectionParams elements that bhq appends.
  /// </summary>
  internal static unsafe global::BravaRex.BarcodeDetectionParams bik(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.BarcodeDetectionParams val = new BravaRex.BarcodeDetectionParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// By-value form, for bho: the new BarcodeGrades object is filled and returned.
  /// </summary>
  internal static unsafe global::BravaRex.BarcodeGrades bil(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.BarcodeGrades val = new BravaRex.BarcodeGrades();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  /// <summary>
  /// Out form, for the elements that bhm appends.
  /// </summary>
  internal static unsafe global::BravaRex.BarcodeGradingDiagnostic bim(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.BarcodeGradingDiagnostic val = new BravaRex.BarcodeGradingDiagnostic();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// Out form for BarcodeLength, the element type that bhl writes.
  /// </summary>
  internal static unsafe global::BravaRex.BarcodeLength bin(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.BarcodeLength val = new BravaRex.BarcodeLength();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// Every helper from here to the end repeats the same three steps for its own type. The form of
  /// the call decides the outcome: with out the default instance is discarded, with ref it may be
  /// replaced, and by value it is filled in place.
  /// </summary>
  internal static unsafe global::BravaRex.BarcodeParams bio(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.BarcodeParams val = new BravaRex.BarcodeParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.BlobSplittingParams bip(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.BlobSplittingParams val = new BravaRex.BlobSplittingParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.Box biq(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Box val = new BravaRex.Box();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// Box3D uses the ref form, so if the serializer keeps the object it is given, that object is the
  /// default instance.
  /// </summary>
  internal static unsafe global::BravaRex.Box3D bir(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Box3D val = new BravaRex.Box3D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// ByteBuffer is read by value. The serializer gets only the reference and cannot swap the
  /// instance, so the object returned is the one created here.
  /// </summary>
  internal static unsafe global::BravaRex.ByteBuffer bis(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ByteBuffer val = new BravaRex.ByteBuffer();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.CharacterFeatures bit(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CharacterFeatures val = new BravaRex.CharacterFeatures();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// CharacterSample is read by value into the new object, like ByteBuffer.
  /// </summary>
  internal static unsafe global::BravaRex.CharacterSample biu(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CharacterSample val = new BravaRex.CharacterSample();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  /// <summary>
  /// Circle2D uses the out form, so the value created first is overwritten.
  /// </summary>
  internal static unsafe global::BravaRex.Circle2D biv(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Circle2D val = new BravaRex.Circle2D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  /// <summary>
  /// Circle3D uses the ref form, like Box3D.
  /// </summary>
  internal static unsafe global::BravaRex.Circle3D biw(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Circle3D val = new BravaRex.Circle3D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.CircleFittingField bix(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CircleFittingField val = new BravaRex.CircleFittingField();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.ClassConfidence biy(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ClassConfidence val = new BravaRex.ClassConfidence();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.ClassifiedRectangle biz(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ClassifiedRectangle val = new BravaRex.ClassifiedRectangle();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// The model-id helpers here and at bjp, bjq and bjr all use the ref form.
  /// </summary>
  internal static unsafe global::BravaRex.ClassifyObjectModelId bja(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ClassifyObjectModelId val = new BravaRex.ClassifyObjectModelId();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.CodabarParameters bjb(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CodabarParameters val = new BravaRex.CodabarParameters();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.Code128Parameters bjc(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Code128Parameters val = new BravaRex.Code128Parameters();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.CodeDetectionParameters bjd(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CodeDetectionParameters val = new BravaRex.CodeDetectionParameters();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.ColorThresholdParams bje(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ColorThresholdParams val = new BravaRex.ColorThresholdParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// COMModel, COMModelFull and ConfusionTable are all read by value, which fills the newly created
  /// object.
  /// </summary>
  internal static unsafe global::BravaRex.COMModel bjf(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.COMModel val = new BravaRex.COMModel();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.COMModelFull bjg(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.COMModelFull val = new BravaRex.COMModelFull();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.ConfusionTable bjh(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.ConfusionTable val = new BravaRex.ConfusionTable();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  /// <summary>
  /// CoordinateSystem2D uses the out form, so the returned value comes entirely from the
  /// serializer.
  /// </summary>
  internal static unsafe global::BravaRex.CoordinateSystem2D bji(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CoordinateSystem2D val = new BravaRex.CoordinateSystem2D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), out val);
    return val;
  }

  internal static unsafe global::BravaRex.CudaDevice bjj(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.CudaDevice val = new BravaRex.CudaDevice();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// DataCode is read by value. The data-matrix helpers that follow mix forms: DataMatrixCodeParams
  /// is by value, and the others use ref.
  /// </summary>
  internal static unsafe global::BravaRex.DataCode bjk(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DataCode val = new BravaRex.DataCode();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.DataMatrix bjl(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DataMatrix val = new BravaRex.DataMatrix();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DataMatrixCodeParams bjm(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DataMatrixCodeParams val = new BravaRex.DataMatrixCodeParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.DataMatrixDetectionParams bjn(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DataMatrixDetectionParams val = new BravaRex.DataMatrixDetectionParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DatamatrixParameters bjo(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DatamatrixParameters val = new BravaRex.DatamatrixParameters();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DetectAnomalies1ModelId bjp(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DetectAnomalies1ModelId val = new BravaRex.DetectAnomalies1ModelId();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DetectAnomalies2ModelId bjq(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DetectAnomalies2ModelId val = new BravaRex.DetectAnomalies2ModelId();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DetectFeaturesModelId bjr(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DetectFeaturesModelId val = new BravaRex.DetectFeaturesModelId();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DrawingStyle bjs(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DrawingStyle val = new BravaRex.DrawingStyle();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.DynamicThresholdParams bjt(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.DynamicThresholdParams val = new BravaRex.DynamicThresholdParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.Edge1D bju(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.Edge1D val = new BravaRex.Edge1D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  /// <summary>
  /// EdgeGoldenTemplate and the three edge-model helpers after it are read by value into the new
  /// object.
  /// </summary>
  internal static unsafe global::BravaRex.EdgeGoldenTemplate bjv(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.EdgeGoldenTemplate val = new BravaRex.EdgeGoldenTemplate();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.EdgeModel bjw(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.EdgeModel val = new BravaRex.EdgeModel();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.EdgeModel_Elastic bjx(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.EdgeModel_Elastic val = new BravaRex.EdgeModel_Elastic();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  internal static unsafe global::BravaRex.EdgeModel2 bjy(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.EdgeModel2 val = new BravaRex.EdgeModel2();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), val);
    return val;
  }

  /// <summary>
  /// EdgeScanParams and its 3D form, the last two helpers, use ref, so the serializer may replace
  /// the default instance before it is returned.
  /// </summary>
  internal static unsafe global::BravaRex.EdgeScanParams bjz(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.EdgeScanParams val = new BravaRex.EdgeScanParams();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }

  internal static unsafe global::BravaRex.EdgeScanParams3D bka(global::BravaRex.Amr.BinaryReader reader)
  {
    BravaRex.EdgeScanParams3D val = new BravaRex.EdgeScanParams3D();
    BravaRex.Serialization.Serializer.Read(reader.NativeReader.ToPointer(), ref val);
    return val;
  }
}
#pragma warning restore 108
