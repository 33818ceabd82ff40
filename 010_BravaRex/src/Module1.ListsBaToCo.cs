using System;
using System.Collections.Generic;
using BravaRex;
using BravaRex.Amr;
using BravaRex.Serialization;

internal partial class Module1 {
    /// <summary>
    /// Reads an Int32 count n and then makes collection hold exactly n ConfusionTable elements,
    /// reusing the objects already in the list where it can. Surplus entries are dropped from the
    /// end first. Slots 0..n-1 that already exist are filled in place, and any missing slots are
    /// appended from bjh(reader). Only collection is null-checked; the reader is used as given. bfx
    /// writes the layout this method reads.
    /// </summary>
    internal static unsafe void bfw(BinaryReader reader, IList<ConfusionTable> collection) {
        int c;
        int n;
        ConfusionTable t;
        // The check runs before anything is read, so a null list throws without consuming the
        // count from the stream.
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // The count must come first because it decides both how far the list is trimmed and how
        // many element reads follow.
        n = reader.ReadI32();
        // Removing only from the end keeps indices 0..n-1 bound to the same objects. Example:
        // Count 5 and n 2 remove indices 4 and 3, then 2; Count is now 2 and the break fires.
        if (collection.Count > n)
        {
            // The Count > 0 guard ends the loop on an empty list. With a negative n the inner
            // break never fires, so every entry is removed and the read loop below is skipped.
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        // If n is zero or negative the do-while body never runs, so no element bytes are consumed
        // after the count.
        if (0 < n)
        {
            do
            {
                // Existing slots are refreshed until c reaches Count, and from there on elements
                // are appended. Example: Count 1 and n 3 refresh index 0 and append two new
                // elements.
                if (c < collection.Count)
                {
                    ConfusionTable existing = collection[c];
                    ConfusionTable target;
                    // A null slot gets a fresh ConfusionTable, so the serializer always has an
                    // object to fill.
                    if (existing == null)
                    {
                        target = new ConfusionTable();
                    }
                    else
                    {
                        target = existing;
                    }
                    t = target;
                    IntPtr nativeReader = reader.NativeReader;
                    // The table is passed by value as a reference, so the serializer fills that
                    // object. The native handle is fetched from the reader again for each element.
                    Serializer.Read(nativeReader.ToPointer(), t);
                    // Storing back is what places a newly created table into a slot that held
                    // null; for a reused object it writes the same reference again.
                    collection[c] = t;
                }
                else
                {
                    // Each append grows the list by one while c steps by one, so Count equals n
                    // when the loop ends.
                    collection.Add(bjh(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes the ConfusionTable list in the layout bfw reads: an Int32 element count, then each
    /// element in index order, serialized through the writer's native handle. An empty list
    /// produces only the count 0.
    /// </summary>
    internal unsafe static void bfx(BinaryWriter writer, IList<ConfusionTable> collection) {
        // The count goes out before any element so the reading side knows how many element reads
        // to make.
        writer.WriteI32(collection.Count);
        int c = 0;
        // This guard keeps the do-while from reading index 0 of an empty list.
        if (0 < collection.Count)
        {
            do
            {
                ConfusionTable item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                // Entries are handed to the serializer as they are, null ones included; nothing
                // here substitutes a default.
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Applies the same trim, reuse and append scheme to COMModelFull. The stream count n sets the
    /// final length. Existing entries are filled in place, a null entry is first replaced by a new
    /// COMModelFull, and positions past the old Count are appended from bjg(reader). This is the
    /// counterpart of bfz.
    /// </summary>
    internal static unsafe void bfy(BinaryReader reader, IList<COMModelFull> collection) {
        int c, n;
        COMModelFull t;
        // item starts at its default, but the loop assigns it from target before each use, so that
        // starting value is never read.
        var item = default(COMModelFull);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // n comes straight from the stream and is not range-checked beyond the comparisons below.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                // Example: Count 3 and n 0 remove indices 2, 1 and 0. The break fires at Count 0,
                // and no element is read afterwards.
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    COMModelFull target;
                    // A null entry cannot be filled in place, so a new COMModelFull stands in for
                    // it.
                    if (t == null)
                    {
                        target = new COMModelFull();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // item is passed without ref, so the serializer works on the object that item
                    // references; the slot update below matters only when target was newly
                    // created.
                    Serializer.Read(nativeReader.ToPointer(), item);
                    collection[c] = item;
                }
                else
                {
                    // Reached once c passes the original length; bjg's result becomes the next
                    // element, in order.
                    collection.Add(bjg(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Serializes a COMModelFull list for bfy: an Int32 count, then each element in turn through
    /// the writer's native handle. The count is taken before the loop, and the loop condition reads
    /// Count again on each pass.
    /// </summary>
    internal unsafe static void bfz(BinaryWriter writer, IList<COMModelFull> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                COMModelFull item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                // Elements follow the count directly in the stream with no per-element separator,
                // which is why the reader relies on n alone.
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Brings a COMModel list to the length given by the stream and fills it from the reader.
    /// Entries beyond that length are removed from the tail. Each surviving entry is deserialized
    /// into, or into a fresh COMModel if it was null. Missing trailing entries come from
    /// bjf(reader).
    /// </summary>
    internal unsafe static void bga(BinaryReader reader, IList<COMModel> collection) {
        int c;
        int n;
        COMModel t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Everything that follows depends on this count; the element reads start right after it.
        n = reader.ReadI32();
        // Trimming happens only when the list is longer than n; a shorter or equal list keeps
        // every entry, and the shortfall is appended below.
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    COMModel existing = collection[c];
                    COMModel target;
                    if (existing == null)
                    {
                        // Replaces a null slot so that Serializer.Read receives an instance.
                        target = new COMModel();
                    }
                    else
                    {
                        target = existing;
                    }
                    t = target;
                    IntPtr nativeReader = reader.NativeReader;
                    Serializer.Read(nativeReader.ToPointer(), t);
                    // Write-back keeps the slot in sync when a fresh COMModel was created for a
                    // null entry.
                    collection[c] = t;
                }
                else
                {
                    // Appending here keeps the element order equal to the stream order, because c
                    // reaches Count exactly once and every later step appends.
                    collection.Add(bjf(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a COMModel list as an Int32 count followed by each element, which is the format bga
    /// consumes.
    /// </summary>
    internal unsafe static void bgb(BinaryWriter writer, IList<COMModel> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                COMModel item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                // The native handle is requested from the writer for each element instead of being
                // cached before the loop.
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a ColorThresholdParams list with the same length rule as the other readers: trim to n
    /// from the end, refresh the first n slots, and append the rest from bje(reader). Unlike the
    /// table readers, it passes the element by ref, so the serializer may hand back a different
    /// value for the slot.
    /// </summary>
    internal static unsafe void bgc(BinaryReader reader, IList<ColorThresholdParams> collection) {
        int c, n;
        ColorThresholdParams t;
        var item = default(ColorThresholdParams);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: a stream count of 4 against a list of 6 removes indices 5 and 4; all four
        // remaining slots are then refreshed and nothing is appended.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    ColorThresholdParams target;
                    // A null element is replaced by a new ColorThresholdParams before reading.
                    if (t == null)
                    {
                        target = new ColorThresholdParams();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // Passing by ref allows Serializer.Read to assign a new value to item, so the
                    // store on the next line is what puts the read result into the list.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    // Elements past the old length come from bje and are added in stream order.
                    collection.Add(bje(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a ColorThresholdParams list for bgc: an Int32 count, then each element through the
    /// native writer handle, from index 0 upward.
    /// </summary>
    internal unsafe static void bgd(BinaryWriter writer, IList<ColorThresholdParams> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                ColorThresholdParams item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                // Each element is written in full; the layout has no per-element length prefix.
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Fills a CodeDetectionParameters list from the stream. The list is first cut back to the
    /// stream count n. Each kept slot, or a new instance in place of null, is read by ref, and
    /// slots past the old length are appended from bjd(reader).
    /// </summary>
    internal static unsafe void bge(BinaryReader reader, IList<CodeDetectionParameters> collection) {
        int c, n;
        CodeDetectionParameters t;
        var item = default(CodeDetectionParameters);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // A negative count empties the list: the trim loop runs to zero and the read loop is
        // skipped.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    CodeDetectionParameters target;
                    if (t == null)
                    {
                        // Gives the serializer a fresh instance where the list held null.
                        target = new CodeDetectionParameters();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // The ref argument allows the serializer to replace the value rather than only
                    // fill it, so the next line stores whatever item holds afterward.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    // bjd supplies each element the list did not yet have.
                    collection.Add(bjd(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes the CodeDetectionParameters list that bge reads back: first the Int32 count, then
    /// each entry in index order.
    /// </summary>
    internal unsafe static void bgf(BinaryWriter writer, IList<CodeDetectionParameters> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                CodeDetectionParameters item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a Code128Parameters list sized by the stream count. Existing slots are overwritten
    /// through an out argument, so their old contents play no part in the read. Slots past the old
    /// length are appended from bjc(reader).
    /// </summary>
    internal unsafe static void bgg(BinaryReader reader, IList<Code128Parameters> collection) {
        int c;
        int n;
        Code128Parameters t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // The count read here sets the final Count exactly, both when the list shrinks and when it
        // grows.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    // The current element is loaded only to serve as the out variable; an out
                    // parameter must be assigned by the callee, so this value is not an input to
                    // the read.
                    Code128Parameters existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // Because the serializer must assign existing before it returns, no null
                    // replacement is needed here, unlike the readers that fill objects in place.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    // The slot receives whatever value Serializer.Read produced for this position.
                    collection[c] = existing;
                }
                else
                {
                    // The value from bjc is held in t and then appended, which keeps the list
                    // order equal to the stream order.
                    t = bjc(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a Code128Parameters list as an Int32 count plus each element through the native
    /// writer, which is the format bgg consumes.
    /// </summary>
    internal unsafe static void bgh(BinaryWriter writer, IList<Code128Parameters> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                Code128Parameters item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a CodabarParameters list. It trims the tail to the stream count n, refreshes the kept
    /// slots by ref (substituting a new instance for null), and appends the remainder from
    /// bjb(reader).
    /// </summary>
    internal static unsafe void bgi(BinaryReader reader, IList<CodabarParameters> collection) {
        int c, n;
        CodabarParameters t;
        var item = default(CodabarParameters);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: a list of 2 and n 5 keep both entries, refresh indices 0 and 1, then append
        // three elements from bjb.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    CodabarParameters target;
                    if (t == null)
                    {
                        target = new CodabarParameters();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // By ref, so a value assigned by the serializer replaces the slot's old one
                    // through the store below.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    collection.Add(bjb(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes the CodabarParameters list that bgi expects: the Int32 count first, then each
    /// element.
    /// </summary>
    internal unsafe static void bgj(BinaryWriter writer, IList<CodabarParameters> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                CodabarParameters item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a ClassifyObjectModelId list to the stream's length, using the same trim,
    /// refresh-by-ref and append steps. New trailing elements come from bja(reader).
    /// </summary>
    internal static unsafe void bgk(BinaryReader reader, IList<ClassifyObjectModelId> collection) {
        int c, n;
        ClassifyObjectModelId t;
        var item = default(ClassifyObjectModelId);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // With n equal to the current Count no entry is removed, and every slot is refreshed in
        // place.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    ClassifyObjectModelId target;
                    if (t == null)
                    {
                        // A null entry is swapped for a new ClassifyObjectModelId so there is a
                        // value to pass by ref.
                        target = new ClassifyObjectModelId();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // item may be reassigned through ref, and the store on the next line keeps the
                    // list consistent with that result.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    // bja provides each entry that lies beyond the old Count.
                    collection.Add(bja(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a ClassifyObjectModelId list as the Int32 count followed by each entry, which is the
    /// format bgk reads.
    /// </summary>
    internal unsafe static void bgl(BinaryWriter writer, IList<ClassifyObjectModelId> collection) {
        writer.WriteI32(collection.Count);

        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                ClassifyObjectModelId item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a ClassifiedRectangle list sized by the stream count. Tail entries beyond n are
    /// dropped. Each remaining entry, or a new one in place of null, is read by ref. Elements past
    /// the old length are appended from biz(reader).
    /// </summary>
    internal unsafe static void bgm(BinaryReader reader, IList<ClassifiedRectangle> collection) {
        int c;
        int n;
        ClassifiedRectangle t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // A count smaller than the list shrinks it before any element is touched, so no read ever
        // targets an index that is about to be removed.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    ClassifiedRectangle existing = collection[c];
                    ClassifiedRectangle target;
                    if (existing == null)
                    {
                        target = new ClassifiedRectangle();
                    }
                    else
                    {
                        target = existing;
                    }
                    t = target;
                    IntPtr nativeReader = reader.NativeReader;
                    // t is passed by ref after the null substitution, so the serializer can either
                    // fill it or assign a new value, and collection[c] = t captures either
                    // outcome.
                    Serializer.Read(nativeReader.ToPointer(), ref t);
                    collection[c] = t;
                }
                else
                {
                    // biz supplies elements for positions the list did not yet have.
                    collection.Add(biz(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a ClassifiedRectangle list for bgm: the count, then each rectangle in index order
    /// through the native writer.
    /// </summary>
    internal unsafe static void bgn(BinaryWriter writer, IList<ClassifiedRectangle> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                ClassifiedRectangle item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a ClassConfidence list. It trims to the stream count, overwrites the kept slots
    /// through an out argument, and appends the missing ones from biy(reader).
    /// </summary>
    internal unsafe static void bgo(BinaryReader reader, IList<ClassConfidence> collection) {
        int c;
        int n;
        ClassConfidence t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: Count 4 and n 4 mean no trimming, four out-reads into indices 0 to 3, and no
        // appends.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    ClassConfidence existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // The callee must assign existing, so the element read from the list on the
                    // line above does not feed the read.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    // The result of biy is appended once c has passed the old length.
                    t = biy(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a ClassConfidence list as an Int32 count and then each element, matching bgo.
    /// </summary>
    internal unsafe static void bgp(BinaryWriter writer, IList<ClassConfidence> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                ClassConfidence item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a CircleFittingField list by the stream count. Kept slots are replaced through an out
    /// argument, and slots past the old length are appended from bix(reader). After a successful
    /// read the list length equals n, or zero when n is not positive.
    /// </summary>
    internal unsafe static void bgq(BinaryReader reader, IList<CircleFittingField> collection) {
        int c;
        int n;
        CircleFittingField t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    CircleFittingField existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // An out read fills the slot's value regardless of what the list held there,
                    // including null.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    // bix's result is appended, growing the list by one for this index.
                    t = bix(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a CircleFittingField list in the count-then-elements layout that bgq reads.
    /// </summary>
    internal unsafe static void bgr(BinaryWriter writer, IList<CircleFittingField> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                CircleFittingField item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a Circle3D list: trim to the stream count, refresh kept entries by ref (a new Circle3D
    /// for null), and append the missing ones from biw(reader).
    /// </summary>
    internal static unsafe void bgs(BinaryReader reader, IList<Circle3D> collection) {
        int c, n;
        Circle3D t;
        var item = default(Circle3D);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: n 1 on a list of 3 removes indices 2 and 1, then refreshes index 0 only.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    Circle3D target;
                    if (t == null)
                    {
                        target = new Circle3D();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // The ref argument lets Serializer.Read supply a replacement value, which the
                    // next line writes into the list.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    // Elements past the old Count are appended from biw in stream order.
                    collection.Add(biw(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a Circle3D list as the Int32 count plus each element, the format bgs consumes.
    /// </summary>
    internal unsafe static void bgt(BinaryWriter writer, IList<Circle3D> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                Circle3D item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a Circle2D list sized by the stream count. Existing slots are assigned through an out
    /// argument, so their previous values are discarded, and positions past the old length are
    /// appended from biv(reader).
    /// </summary>
    internal unsafe static void bgu(BinaryReader reader, IList<Circle2D> collection) {
        int c;
        int n;
        Circle2D t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    Circle2D existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // With out, the slot ends up with exactly what the serializer produced for
                    // this position.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    // biv provides each element beyond the original length.
                    t = biv(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a Circle2D list for bgu: the count, then every element in index order.
    /// </summary>
    internal unsafe static void bgv(BinaryWriter writer, IList<Circle2D> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                Circle2D item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a CharacterSample list in place. Entries past the stream count are removed from the
    /// end. Surviving samples, with a fresh one in place of null, are filled by the serializer, and
    /// the remaining ones are appended from biu(reader).
    /// </summary>
    internal unsafe static void bgw(BinaryReader reader, IList<CharacterSample> collection) {
        int c;
        int n;
        CharacterSample t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: an empty list and n 2 skip trimming and append two elements from biu.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    CharacterSample existing = collection[c];
                    CharacterSample target;
                    if (existing == null)
                    {
                        // A null sample is replaced so the serializer has an object to fill.
                        target = new CharacterSample();
                    }
                    else
                    {
                        target = existing;
                    }
                    t = target;
                    IntPtr nativeReader = reader.NativeReader;
                    // The object is filled without ref, so the reused sample keeps its identity in
                    // the list.
                    Serializer.Read(nativeReader.ToPointer(), t);
                    collection[c] = t;
                }
                else
                {
                    collection.Add(biu(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a CharacterSample list as an Int32 count and then each sample, matching bgw.
    /// </summary>
    internal unsafe static void bgx(BinaryWriter writer, IList<CharacterSample> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                CharacterSample item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a CharacterFeatures list: tail entries beyond the stream count are trimmed, kept
    /// entries (or a new instance for null) are read by ref, and the rest are appended from
    /// bit(reader).
    /// </summary>
    internal static unsafe void bgy(BinaryReader reader, IList<CharacterFeatures> collection) {
        int c, n;
        CharacterFeatures t;
        var item = default(CharacterFeatures);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    CharacterFeatures target;
                    if (t == null)
                    {
                        target = new CharacterFeatures();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // Passing by ref means the value in item after the call, which may differ from
                    // target, is the one stored in the slot.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    // bit supplies the elements needed to reach the stream count.
                    collection.Add(bit(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a CharacterFeatures list in the count-then-elements format that bgy reads.
    /// </summary>
    internal unsafe static void bgz(BinaryWriter writer, IList<CharacterFeatures> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                CharacterFeatures item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a ByteBuffer list to the stream's length, filling kept buffers in place, replacing
    /// null ones with new buffers, and appending missing ones from bis(reader).
    /// </summary>
    internal static unsafe void bha(BinaryReader reader, IList<ByteBuffer> collection) {
        int c;
        int n;
        ByteBuffer t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // A count below the current length removes buffers from the end; the buffers at lower
        // indices are kept and then refilled.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    ByteBuffer existing = collection[c];
                    ByteBuffer target;
                    if (existing == null)
                    {
                        target = new ByteBuffer();
                    }
                    else
                    {
                        target = existing;
                    }
                    t = target;
                    IntPtr nativeReader = reader.NativeReader;
                    // The buffer object is filled in place; the store below matters only when a
                    // new buffer replaced null.
                    Serializer.Read(nativeReader.ToPointer(), t);
                    collection[c] = t;
                }
                else
                {
                    // bis provides buffers for indices past the old Count.
                    collection.Add(bis(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a ByteBuffer list as the Int32 count followed by each buffer, the layout bha reads
    /// back.
    /// </summary>
    internal unsafe static void bhb(BinaryWriter writer, IList<ByteBuffer> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                ByteBuffer item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a Box3D list: trim to the stream count, refresh kept boxes by ref (a new Box3D where
    /// the slot is null), and append missing boxes from bir(reader).
    /// </summary>
    internal static unsafe void bhc(BinaryReader reader, IList<Box3D> collection) {
        int c, n;
        Box3D t;
        var item = default(Box3D);
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: Count 2 and n 2 remove nothing and read both slots by ref.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    t = collection[c];
                    Box3D target;
                    if (t == null)
                    {
                        target = new Box3D();
                    }
                    else
                        target = t;
                    item = target;

                    IntPtr nativeReader = reader.NativeReader;
                    // ref lets the serializer assign a new Box3D value, which the next line
                    // stores.
                    Serializer.Read(nativeReader.ToPointer(), ref item);
                    collection[c] = item;
                }
                else
                {
                    collection.Add(bir(reader));
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a Box3D list as the count and then each box in order, for bhc.
    /// </summary>
    internal unsafe static void bhd(BinaryWriter writer, IList<Box3D> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                Box3D item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a Box list by the stream count, assigning kept slots through an out argument and
    /// appending the rest from biq(reader).
    /// </summary>
    internal unsafe static void bhe(BinaryReader reader, IList<Box> collection) {
        int c;
        int n;
        Box t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    Box existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // The out read replaces the slot's value, so a null or stale entry makes no
                    // difference to the result.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    t = biq(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a Box list as an Int32 count plus each box, matching bhe.
    /// </summary>
    internal unsafe static void bhf(BinaryWriter writer, IList<Box> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                Box item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a BlobSplittingParams list sized by the stream count. Kept slots are overwritten via
    /// out, and missing ones are appended from bip(reader).
    /// </summary>
    internal unsafe static void bhg(BinaryReader reader, IList<BlobSplittingParams> collection) {
        int c;
        int n;
        BlobSplittingParams t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    BlobSplittingParams existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // Because existing is an out argument, the value loaded from the list is only
                    // a placeholder and gets overwritten by the serializer.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    t = bip(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a BlobSplittingParams list in the count-then-elements layout that bhg reads.
    /// </summary>
    internal unsafe static void bhh(BinaryWriter writer, IList<BlobSplittingParams> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                BlobSplittingParams item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a BarcodeParams list: trim the tail to the stream count, overwrite kept slots through
    /// out, and append the remaining entries from bio(reader).
    /// </summary>
    internal unsafe static void bhi(BinaryReader reader, IList<BarcodeParams> collection) {
        int c;
        int n;
        BarcodeParams t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    BarcodeParams existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // Whatever the serializer assigns to existing becomes the slot's new value on
                    // the next line.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    t = bio(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }

    /// <summary>
    /// Writes a BarcodeParams list as the Int32 count followed by each element, the format bhi
    /// reads.
    /// </summary>
    internal unsafe static void bhj(BinaryWriter writer, IList<BarcodeParams> collection) {
        writer.WriteI32(collection.Count);
        int c = 0;
        if (0 < collection.Count)
        {
            do
            {
                BarcodeParams item = collection[c];
                IntPtr nativeWriter = writer.NativeWriter;
                Serializer.Write(nativeWriter.ToPointer(), item);
                c++;
            }
            while (c < collection.Count);
        }
    }

    /// <summary>
    /// Reads a BarcodeLength list whose length is given by the stream count. Entries past it are
    /// removed from the end, kept slots are assigned through an out argument, and entries past the
    /// old length are appended from bin(reader).
    /// </summary>
    internal unsafe static void bhk(BinaryReader reader, IList<BarcodeLength> collection) {
        int c;
        int n;
        BarcodeLength t;
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }
        // Example: Count 3 and n 5 overwrite indices 0 to 2, then append two elements from bin,
        // ending with Count 5.
        n = reader.ReadI32();
        if (collection.Count > n)
        {
            while (collection.Count > 0)
            {
                collection.RemoveAt(collection.Count - 1);
                if (collection.Count <= n)
                {
                    break;
                }
            }
        }
        c = 0;
        if (0 < n)
        {
            do
            {
                if (c < collection.Count)
                {
                    BarcodeLength existing = collection[c];
                    IntPtr nativeReader = reader.NativeReader;
                    // The out argument makes the serializer the sole source of the slot's new
                    // value.
                    Serializer.Read(nativeReader.ToPointer(), out existing);
                    collection[c] = existing;
                }
                else
                {
                    // bin's result is appended for each index the list did not yet have.
                    t = bin(reader);
                    collection.Add(t);
                }
                c++;
            }
            while (c < n);
        }
    }
}
