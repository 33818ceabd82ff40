
/*
 * Turns input data into BravaRex values, with three overloads per type for three input forms: a
 * native IntPtr, a managed byte array and an Amr.Data value. List variants take a caller-owned
 * IList instead of returning a value. Only the IntPtr overloads do work here: each wraps the
 * pointer in a BravaRex.Amr.BinaryReader, picks BinaryMode.External when deepCopy is true and
 * BinaryMode.Internal otherwise, passes the reader to one Module1 routine and disposes it when
 * that call ends. The byte[] and Amr.Data overloads forward data and deepCopy unchanged to
 * Module1. Convert holds no fields, and each IntPtr call builds and releases its own reader.
 */
namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// Extremum2D entry for Amr.Data input. It and the byte[] overload below both call
        /// Module1.rc, and C# chooses which rc to call from the static type of data, so changing a
        /// parameter type here can silently bind the call to a different overload.
        /// </summary>
        public static void ToExtremum2DList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Extremum2D> collection)
        {
            global::Module1.rc(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer entry for Extremum2D lists. The caller's own IList object goes to Module1.bee
        /// together with a reader over data, and the method itself returns void.
        /// </summary>
        public static void ToExtremum2DList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Extremum2D> collection)
        {
            // Worked case: deepCopy = true gives BinaryMode.External, and deepCopy = false gives
            // BinaryMode.Internal. The third argument, int.MaxValue, is the same in every pointer
            // overload of this class, so they all build the reader the same way apart from that
            // mode.
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                // The call sits inside the using block, so the reader is disposed once bee returns
                // and also when bee throws. An exception still reaches the caller after Dispose
                // has run.
                global::Module1.bee(binaryReader, collection);
            }
        }

        /// <summary>
        /// The byte-array form shares Module1.rc with the Amr.Data form above. deepCopy is
        /// forwarded as a plain bool and is not mapped to a BinaryMode at this level.
        /// </summary>
        public static void ToExtremum2DList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Extremum2D> collection)
        {
            global::Module1.rc(data, deepCopy, collection);
        }

        /// <summary>
        /// Single-value pointer form. The FeatureClass is read while the reader is open and held in
        /// a local, because the return comes after the using block, when the reader has already
        /// been disposed.
        /// </summary>
        public static global::BravaRex.FeatureClass ToFeatureClass(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.FeatureClass featureClass;
            // The unqualified BinaryReader resolves to BravaRex.Amr.BinaryReader, because name
            // lookup searches the enclosing namespace BravaRex.Amr first. It is the same type the
            // other overloads spell out in full, not System.IO.BinaryReader.
            using (BinaryReader binaryReader = new BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                // Module1.bke returns the value directly. The pointer list form further down calls
                // a different routine, bec, so the single and list paths for one type go through
                // separate members.
                featureClass = global::Module1.bke(binaryReader);
            }
            return featureClass;
        }

        /// <summary>
        /// The byte[] and Amr.Data forms of ToFeatureClass both forward to Module1.rh and return
        /// its result unchanged.
        /// </summary>
        public static global::BravaRex.FeatureClass ToFeatureClass(byte[] data, bool deepCopy)
        {
            return global::Module1.rh(data, deepCopy);
        }

        public static global::BravaRex.FeatureClass ToFeatureClass(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.rh(data, deepCopy);
        }

        /// <summary>
        /// List entry for Amr.Data. The caller owns collection and passes it in, and this overload
        /// forwards it with data and deepCopy to Module1.ri and adds no logic of its own.
        /// </summary>
        public static void ToFeatureClassList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.FeatureClass> collection)
        {
            global::Module1.ri(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form for FeatureClass. It sets up the reader the same way as the
        /// single-value form, but the reader and the collection go to Module1.bec and nothing is
        /// returned.
        /// </summary>
        public static void ToFeatureClassList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.FeatureClass> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bec(binaryReader, collection);
            }
        }

        /// <summary>
        /// Shares Module1.ri with the Amr.Data list form, and overload resolution on byte[] versus
        /// Amr.Data selects the variant.
        /// </summary>
        public static void ToFeatureClassList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.FeatureClass> collection)
        {
            global::Module1.ri(data, deepCopy, collection);
        }

        /// <summary>
        /// The Gap1D pointer form follows the same sequence as the others: build the reader, call
        /// Module1.bkf, keep its result, let the using block dispose the reader, then return the
        /// kept value.
        /// </summary>
        public static global::BravaRex.Gap1D ToGap1D(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.Gap1D gap1D;
            // With deepCopy = false this reader is created in BinaryMode.Internal; with deepCopy =
            // true it is created in BinaryMode.External.
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                gap1D = global::Module1.bkf(binaryReader);
            }
            return gap1D;
        }

        /// <summary>
        /// The Gap1D byte-array and Amr.Data forms both call Module1.rn, passing deepCopy on as a
        /// bool rather than as a BinaryMode.
        /// </summary>
        public static global::BravaRex.Gap1D ToGap1D(byte[] data, bool deepCopy)
        {
            return global::Module1.rn(data, deepCopy);
        }

        public static global::BravaRex.Gap1D ToGap1D(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.rn(data, deepCopy);
        }

        /// <summary>
        /// Gap1D list forms: Amr.Data and byte[] go to Module1.ro, and the pointer form goes to
        /// Module1.bea. In each case the caller's IList object is the one passed on.
        /// </summary>
        public static void ToGap1DList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Gap1D> collection)
        {
            global::Module1.ro(data, deepCopy, collection);
        }

        public static void ToGap1DList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Gap1D> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                // Disposing the reader at the end of the block affects only the reader. The
                // collection stays with the caller and is not disposed.
                global::Module1.bea(binaryReader, collection);
            }
        }

        public static void ToGap1DList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Gap1D> collection)
        {
            global::Module1.ro(data, deepCopy, collection);
        }

        /// <summary>
        /// GoldenTemplate2Model pointer form. Module1.bkg runs while the reader is open; if it
        /// throws, the using block still disposes the reader and no value is returned.
        /// </summary>
        public static global::BravaRex.GoldenTemplate2Model ToGoldenTemplate2Model(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GoldenTemplate2Model goldenTemplate2Model;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                goldenTemplate2Model = global::Module1.bkg(binaryReader);
            }
            return goldenTemplate2Model;
        }

        /// <summary>
        /// The byte-array and Amr.Data forms forward to Module1.rt, and no reader is created in
        /// this class for them.
        /// </summary>
        public static global::BravaRex.GoldenTemplate2Model ToGoldenTemplate2Model(byte[] data, bool deepCopy)
        {
            return global::Module1.rt(data, deepCopy);
        }

        public static global::BravaRex.GoldenTemplate2Model ToGoldenTemplate2Model(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.rt(data, deepCopy);
        }

        /// <summary>
        /// GoldenTemplate2Model list forms use Module1.ru for Amr.Data and byte[] input, and
        /// Module1.bdy for pointer input; each returns void.
        /// </summary>
        public static void ToGoldenTemplate2ModelList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoldenTemplate2Model> collection)
        {
            global::Module1.ru(data, deepCopy, collection);
        }

        public static void ToGoldenTemplate2ModelList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoldenTemplate2Model> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdy(binaryReader, collection);
            }
        }

        public static void ToGoldenTemplate2ModelList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoldenTemplate2Model> collection)
        {
            global::Module1.ru(data, deepCopy, collection);
        }

        /// <summary>
        /// GoPointPlot pointer form reads through Module1.bkh. The local is assigned only inside
        /// the using block, and C# definite assignment holds because bkh either returns a value or
        /// throws before the return statement is reached.
        /// </summary>
        public static global::BravaRex.GoPointPlot ToGoPointPlot(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GoPointPlot goPointPlot;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                goPointPlot = global::Module1.bkh(binaryReader);
            }
            return goPointPlot;
        }

        /// <summary>
        /// The GoPointPlot byte[] and Amr.Data forms both forward to Module1.rz.
        /// </summary>
        public static global::BravaRex.GoPointPlot ToGoPointPlot(byte[] data, bool deepCopy)
        {
            return global::Module1.rz(data, deepCopy);
        }

        public static global::BravaRex.GoPointPlot ToGoPointPlot(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.rz(data, deepCopy);
        }

        /// <summary>
        /// GoPointPlot lists go to Module1.sa for Amr.Data and byte[] input, and to Module1.bdw
        /// behind the pointer reader below.
        /// </summary>
        public static void ToGoPointPlotList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoPointPlot> collection)
        {
            global::Module1.sa(data, deepCopy, collection);
        }

        public static void ToGoPointPlotList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoPointPlot> collection)
        {
            // A new reader is constructed on every call, so two calls over the same pointer never
            // share a reader instance.
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdw(binaryReader, collection);
            }
        }

        public static void ToGoPointPlotList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoPointPlot> collection)
        {
            global::Module1.sa(data, deepCopy, collection);
        }

        /// <summary>
        /// GoProfile pointer form: the reader uses External mode when deepCopy is true and Internal
        /// mode when it is false, then Module1.bki runs. The reader is released before the
        /// GoProfile is returned.
        /// </summary>
        public static global::BravaRex.GoProfile ToGoProfile(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GoProfile goProfile;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                goProfile = global::Module1.bki(binaryReader);
            }
            return goProfile;
        }

        /// <summary>
        /// Both non-pointer GoProfile forms forward to Module1.sf.
        /// </summary>
        public static global::BravaRex.GoProfile ToGoProfile(byte[] data, bool deepCopy)
        {
            return global::Module1.sf(data, deepCopy);
        }

        public static global::BravaRex.GoProfile ToGoProfile(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.sf(data, deepCopy);
        }

        /// <summary>
        /// GoProfile lists forward to Module1.sg, or to Module1.bdu when data is a pointer.
        /// </summary>
        public static void ToGoProfileList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoProfile> collection)
        {
            global::Module1.sg(data, deepCopy, collection);
        }

        public static void ToGoProfileList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoProfile> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdu(binaryReader, collection);
            }
        }

        public static void ToGoProfileList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GoProfile> collection)
        {
            global::Module1.sg(data, deepCopy, collection);
        }

        /// <summary>
        /// GrayGoldenTemplate pointer form calls Module1.bkj inside the using block and returns the
        /// result after the reader has been disposed.
        /// </summary>
        public static global::BravaRex.GrayGoldenTemplate ToGrayGoldenTemplate(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GrayGoldenTemplate grayGoldenTemplate;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                grayGoldenTemplate = global::Module1.bkj(binaryReader);
            }
            return grayGoldenTemplate;
        }

        /// <summary>
        /// GrayGoldenTemplate from a byte array or Amr.Data forwards to Module1.sl.
        /// </summary>
        public static global::BravaRex.GrayGoldenTemplate ToGrayGoldenTemplate(byte[] data, bool deepCopy)
        {
            return global::Module1.sl(data, deepCopy);
        }

        public static global::BravaRex.GrayGoldenTemplate ToGrayGoldenTemplate(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.sl(data, deepCopy);
        }

        /// <summary>
        /// GrayGoldenTemplate lists use Module1.sm for managed and Amr.Data input, and Module1.bds
        /// for pointer input.
        /// </summary>
        public static void ToGrayGoldenTemplateList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayGoldenTemplate> collection)
        {
            global::Module1.sm(data, deepCopy, collection);
        }

        public static void ToGrayGoldenTemplateList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayGoldenTemplate> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bds(binaryReader, collection);
            }
        }

        public static void ToGrayGoldenTemplateList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayGoldenTemplate> collection)
        {
            global::Module1.sm(data, deepCopy, collection);
        }

        /// <summary>
        /// GrayModel and GrayModel2 below are separate types with separate Module1 calls: bkk, sr
        /// and ss here, and bkl, sx and sy for GrayModel2. Each set of overloads therefore needs
        /// its own edits.
        /// </summary>
        public static global::BravaRex.GrayModel ToGrayModel(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GrayModel grayModel;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                grayModel = global::Module1.bkk(binaryReader);
            }
            return grayModel;
        }

        public static global::BravaRex.GrayModel ToGrayModel(byte[] data, bool deepCopy)
        {
            return global::Module1.sr(data, deepCopy);
        }

        public static global::BravaRex.GrayModel ToGrayModel(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.sr(data, deepCopy);
        }

        /// <summary>
        /// GrayModel lists forward to Module1.ss, or to Module1.bdq behind the pointer reader.
        /// </summary>
        public static void ToGrayModelList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayModel> collection)
        {
            global::Module1.ss(data, deepCopy, collection);
        }

        public static void ToGrayModelList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayModel> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdq(binaryReader, collection);
            }
        }

        public static void ToGrayModelList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayModel> collection)
        {
            global::Module1.ss(data, deepCopy, collection);
        }

        /// <summary>
        /// The local in this method is named grayModel, but its type is GrayModel2, and it is
        /// filled by Module1.bkl rather than by the GrayModel routine.
        /// </summary>
        public static global::BravaRex.GrayModel2 ToGrayModel2(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GrayModel2 grayModel;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                grayModel = global::Module1.bkl(binaryReader);
            }
            return grayModel;
        }

        public static global::BravaRex.GrayModel2 ToGrayModel2(byte[] data, bool deepCopy)
        {
            return global::Module1.sx(data, deepCopy);
        }

        public static global::BravaRex.GrayModel2 ToGrayModel2(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.sx(data, deepCopy);
        }

        /// <summary>
        /// GrayModel2 lists use Module1.sy for Amr.Data and byte[] input, and Module1.bdo for
        /// pointers.
        /// </summary>
        public static void ToGrayModel2List(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayModel2> collection)
        {
            global::Module1.sy(data, deepCopy, collection);
        }

        public static void ToGrayModel2List(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayModel2> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdo(binaryReader, collection);
            }
        }

        public static void ToGrayModel2List(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GrayModel2> collection)
        {
            global::Module1.sy(data, deepCopy, collection);
        }

        /// <summary>
        /// GS1DatabarParameters pointer form reads through Module1.bkm, with the same
        /// deepCopy-to-BinaryMode choice as the other pointer overloads.
        /// </summary>
        public static global::BravaRex.GS1DatabarParameters ToGS1DatabarParameters(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.GS1DatabarParameters gs1DatabarParameters;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                gs1DatabarParameters = global::Module1.bkm(binaryReader);
            }
            return gs1DatabarParameters;
        }

        /// <summary>
        /// Both non-pointer GS1DatabarParameters forms forward to Module1.td.
        /// </summary>
        public static global::BravaRex.GS1DatabarParameters ToGS1DatabarParameters(byte[] data, bool deepCopy)
        {
            return global::Module1.td(data, deepCopy);
        }

        public static global::BravaRex.GS1DatabarParameters ToGS1DatabarParameters(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.td(data, deepCopy);
        }

        /// <summary>
        /// GS1DatabarParameters lists forward to Module1.te, or to Module1.bdm for pointer input.
        /// </summary>
        public static void ToGS1DatabarParametersList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GS1DatabarParameters> collection)
        {
            global::Module1.te(data, deepCopy, collection);
        }

        public static void ToGS1DatabarParametersList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GS1DatabarParameters> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdm(binaryReader, collection);
            }
        }

        public static void ToGS1DatabarParametersList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.GS1DatabarParameters> collection)
        {
            global::Module1.te(data, deepCopy, collection);
        }

        /// <summary>
        /// Hash pointer form: Module1.bkn produces the value, and the reader is disposed before the
        /// method returns it.
        /// </summary>
        public static global::BravaRex.Hash ToHash(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.Hash hash;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                hash = global::Module1.bkn(binaryReader);
            }
            return hash;
        }

        /// <summary>
        /// Hash from byte[] or Amr.Data forwards to Module1.tj.
        /// </summary>
        public static global::BravaRex.Hash ToHash(byte[] data, bool deepCopy)
        {
            return global::Module1.tj(data, deepCopy);
        }

        public static global::BravaRex.Hash ToHash(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.tj(data, deepCopy);
        }

        /// <summary>
        /// Hash lists forward to Module1.tk, or to Module1.bdk for pointers.
        /// </summary>
        public static void ToHashList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Hash> collection)
        {
            global::Module1.tk(data, deepCopy, collection);
        }

        public static void ToHashList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Hash> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdk(binaryReader, collection);
            }
        }

        public static void ToHashList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Hash> collection)
        {
            global::Module1.tk(data, deepCopy, collection);
        }

        /// <summary>
        /// Heatmap pointer form goes through Module1.bko; as elsewhere, deepCopy = true selects
        /// External mode.
        /// </summary>
        public static global::BravaRex.Heatmap ToHeatmap(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.Heatmap heatmap;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                heatmap = global::Module1.bko(binaryReader);
            }
            return heatmap;
        }

        /// <summary>
        /// Both non-pointer Heatmap forms forward to Module1.tp.
        /// </summary>
        public static global::BravaRex.Heatmap ToHeatmap(byte[] data, bool deepCopy)
        {
            return global::Module1.tp(data, deepCopy);
        }

        public static global::BravaRex.Heatmap ToHeatmap(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.tp(data, deepCopy);
        }

        /// <summary>
        /// Heatmap lists forward to Module1.tq, or to Module1.bdi for pointers.
        /// </summary>
        public static void ToHeatmapList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Heatmap> collection)
        {
            global::Module1.tq(data, deepCopy, collection);
        }

        public static void ToHeatmapList(global::System.IntPtr data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Heatmap> collection)
        {
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                global::Module1.bdi(binaryReader, collection);
            }
        }

        public static void ToHeatmapList(byte[] data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Heatmap> collection)
        {
            global::Module1.tq(data, deepCopy, collection);
        }

        /// <summary>
        /// Histogram pointer form reads via Module1.bkp inside the using block and returns the
        /// value after disposal.
        /// </summary>
        public static global::BravaRex.Histogram ToHistogram(global::System.IntPtr data, bool deepCopy)
        {
            global::BravaRex.Histogram histogram;
            using (BravaRex.Amr.BinaryReader binaryReader = new BravaRex.Amr.BinaryReader(data, deepCopy ? BravaRex.Amr.BinaryMode.External : BravaRex.Amr.BinaryMode.Internal, int.MaxValue))
            {
                histogram = global::Module1.bkp(binaryReader);
            }
            return histogram;
        }

        /// <summary>
        /// The byte[] and Amr.Data Histogram forms both forward to Module1.tv.
        /// </summary>
        public static global::BravaRex.Histogram ToHistogram(byte[] data, bool deepCopy)
        {
            return global::Module1.tv(data, deepCopy);
        }

        public static global::BravaRex.Histogram ToHistogram(global::Amr.Data data, bool deepCopy)
        {
            return global::Module1.tv(data, deepCopy);
        }

        /// <summary>
        /// The Histogram list from Amr.Data goes to Module1.tw, together with the caller's
        /// collection and deepCopy as given.
        /// </summary>
        public static void ToHistogramList(global::Amr.Data data, bool deepCopy, global::System.Collections.Generic.IList<global::BravaRex.Histogram> collection)
        {
            global::Module1.tw(data, deepCopy, collection);
        }
    }
}
