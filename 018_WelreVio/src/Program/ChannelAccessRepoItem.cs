/*
 * Defines a filter type that reads one named channel of a data set and exposes it as output ports.
 * It has no inputs. A channel arrives through SetChannel, the Channel setter, FromAmr or
 * FromChannel. Each real change rebuilds the outputs in ResetOutputs and, when an instance is
 * attached, resyncs it and records an undo step inside a change-service transaction. The outputs
 * are one ChannelReadOutput for the channel's data and, when the channel's type contains a BLOB
 * somewhere, two string ChannelMetaOutput ports for file name and file path. ToAmr and FromAmr
 * round-trip only the channel name and type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using WelreVio.Repository;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
    public sealed class ChannelAccessRepoItem : CustomFilterType, ISiblingFinder<ChannelAccessRepoItem>
    {
        /// <summary>
        /// The icons are loaded once for the whole type from the Filters folder; an icon that is
        /// missing or fails to load stays null, so the icon getters may return null.
        /// </summary>
        static ChannelAccessRepoItem()
        {
            icon16 = LoadFilterIcon("Filmstrip_16.png");
            icon32 = LoadFilterIcon("Filmstrip_32.png");
            icon48 = LoadFilterIcon("Filmstrip_48.png");
        }

        internal const string AmrTypeName = "ChannelAccess";
        private const string MissingChannelName = "<Channel>";
        /// <summary>
        /// Nothing adds to this list, so InternalGetInputs yields an empty read-only list that
        /// every item shares.
        /// </summary>
        private static readonly List<IRepoInput> _inputs = new List<IRepoInput>();
        /// <summary>
        /// Rebuilt by ResetOutputs in a fixed order: the read output first, then FileName and
        /// FilePath when present.
        /// </summary>
        private readonly List<IRepoOutput> _outputs = new List<IRepoOutput>();

        private static readonly Image icon16, icon32, icon48;
        /// <summary>
        /// Filled lazily by Icon24 and then cached for all items.
        /// </summary>
        private static Image icon24;

        /// <summary>
        /// Holds the field's default value until a channel is assigned; reads and writes go through
        /// the Channel property.
        /// </summary>
        private ChannelInfo _channel;

        internal ChannelAccessRepoItem()
        { }
        
        public override FilterKind FilterKind => FilterKind.ChannelAccessBlock;
        public override string Name => "ReadFilmstrip";
        public override string Category => "Basic::Common";
        public override FilterType FilterType => FilterType.IOLoopGenerator;
        public override MacrofilterVariantSectionType? DefaultSection => MacrofilterVariantSectionType.Acquire;

        protected override IList<IRepoInput> InternalGetInputs()
        {
            return _inputs.AsReadOnly();
        }
        /// <summary>
        /// ToList copies the outputs, so callers get a snapshot that later rebuilds of the list do
        /// not change.
        /// </summary>
        protected override IList<IRepoOutput> InternalGetOutputs()
        {
            return _outputs.OfType<IRepoOutput>().ToList().AsReadOnly();
        }

        /// <summary>
        /// Rebuilds the outputs only when the changed user type is the one this channel carries,
        /// compared by type name. An empty channel and every other type change are ignored.
        /// </summary>
        protected internal override void ChangeUserType(PinDataType oldType, PinDataType newType)
        {
            if (Channel.IsEmpty) return;
            if (Channel.Type == oldType.GetTypeName())
            {
                ResetOutputs();
            }
        }

        public override Image Icon48 => icon48;

        public override Image Icon16 => icon16;

        /// <summary>
        /// Prefers downscaling the 48-pixel icon and falls back to the 32-pixel one. If both are
        /// null, the result stays null and the resize is tried again on the next call.
        /// </summary>
        public override Image Icon24
        {
            get
            {
                if ((icon24 == null) && (icon48 != null))
                {
                    icon24 = BitmapResizer.ResizeBitmap(icon48, 24, 24);
                }
                else if ((icon24 == null) && (icon32 != null))
                {
                    icon24 = BitmapResizer.ResizeBitmap(icon32, 24, 24);
                }

                return icon24;
            }
        }

        public override Image Icon32 => icon32;

        /// <summary>
        /// Unlike InternalGetOutputs, this is a live read-only view of the list; the ports use it
        /// to find their counterparts by name.
        /// </summary>
        public IList<IRepoOutput> Outputs => _outputs.AsReadOnly();

        public ProgramModel ParentProgram => Instance.ParentProgram;

        /// <summary>
        /// Puts the data-set assignment and the channel change into one transaction, so the resync
        /// and undo step from OnChannelChanged belong to the same change. The data set is assigned
        /// before the channel; without an instance only the channel is set.
        /// </summary>
        public void SetChannel(ChannelInfo channel, DataSetInfo parentDataSet)
        {
            ChangeService?.BeginTransaction();
            try
            {
                if (Instance != null)
                {
                    Instance.ParentMacro.DataSet = parentDataSet;
                }
                Channel = channel;
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
        }

        public ChannelInfo Channel
        {
            get => _channel;
            // An equal value returns early, so no output rebuild, resync or undo record happens.
            // The old value is passed on so that the undo action can restore it.
            internal set
            {
                if (_channel.Equals(value)) return;
                ChannelInfo prevChannel = _channel;
                _channel = value;
                OnChannelChanged(prevChannel);
            }
        }

        /// <summary>
        /// Shows a placeholder name while no channel is set.
        /// </summary>
        public string ChannelName => Channel.IsEmpty ? MissingChannelName : Channel.Name;

        /// <summary>
        /// The clone gets the same channel through the field, bypassing the setter, so no rebuild
        /// or undo record happens. Its outputs are rebound to the clone; an output that is neither
        /// a read nor a meta output becomes a zombie output that keeps only its name.
        /// </summary>
        public override CustomFilterType Clone(FilterInstance newInstance)
        {
            var clone = new ChannelAccessRepoItem
            {
                instance = newInstance,
                _channel = Channel
            };
            clone._outputs.Clear();
            clone._outputs.AddRange(_outputs.Select(output => (output is ChannelReadOutput o) ? o.Clone(clone) :
                                                              (output is ChannelMetaOutput m) ? m.Clone(clone) : 
                                                              (IRepoOutput)new FilterRepoZombieOutput(output.Name, PortPropertyName.Empty)));
            return clone;
        }

        /// <summary>
        /// Writes a ChannelAccess struct with a nested Channel struct holding the name and type. A
        /// null name or type is saved as an empty string.
        /// </summary>
        public override Amr.Struct ToAmr()
        {
            var str = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            var channel = str["Channel"].asStruct();
            channel["ChannelName"].asString().Value = Channel.Name ?? string.Empty;
            channel["Type"].asString().Value = Channel.Type ?? string.Empty;
            return str;
        }

        /// <summary>
        /// Reads back what ToAmr writes. The setter runs on a new item without an instance, so the
        /// outputs are built, but ChangeService is null and no resync or undo happens.
        /// </summary>
        public static ChannelAccessRepoItem FromAmr(Amr.Struct desc)
        {
            var channel = desc["Channel"].asStruct();
            string name = channel["ChannelName"].asString().Value;
            string type = channel["Type"].asString().Value;

            var result = new ChannelAccessRepoItem
            {
                Channel = new ChannelInfo(name, type)
            };
            return result;
        }

        public static ChannelAccessRepoItem FromChannel(ChannelInfo channel)
        {
            var result = new ChannelAccessRepoItem
            {
                Channel = channel
            };
            return result;
        }

        /// <summary>
        /// Returns true if the root type contains a BLOB anywhere. It follows struct fields, union
        /// members, references, typedefs, and conditional, optional and list item types; every
        /// other kind counts as false. Example: a list of structs with one BLOB field gives true
        /// through LIST, then STRUCT, then BLOB.
        /// </summary>
        private static bool IsTypeSavedToFile(Amr.Type type)
        {
            Amr.Type AType = type.GetRootType();
            switch (AType.Kind)
            {
                case Amr.TypeKind.STRUCT:
                    {
                        Amr.StructType str = AType.asStructType();
                        foreach (Amr.FieldType field in str.Fields)
                        {
                            if (IsTypeSavedToFile(field.Type))
                            {
                                return true;
                            }
                        }

                        break;
                    }
                case Amr.TypeKind.UNION:
                    {
                        Amr.UnionType union = AType.asUnionType();
                        for (int i = 0; i < union.TypeCount; ++i)
                        {
                            if (IsTypeSavedToFile(union.GetType(i)))
                            {
                                return true;
                            }
                        }

                        break;
                    }
                case Amr.TypeKind.REF:
                    return IsTypeSavedToFile(AType.asTypeRef().DirectType());
                case Amr.TypeKind.TYPEDEF:
                    return IsTypeSavedToFile(AType.asTypeDef().GetBaseType());
                case Amr.TypeKind.COND:
                    return IsTypeSavedToFile(AType.asConditionalType().ItemType);
                case Amr.TypeKind.OPTIONAL:
                    return IsTypeSavedToFile(AType.asOptionalType().ItemType);
                case Amr.TypeKind.BLOB:
                    return true;
                case Amr.TypeKind.LIST:
                    return IsTypeSavedToFile(AType.asListType().ItemsType);
                default:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Starts from an empty list, and an empty channel leaves it empty. The metadata outputs
        /// are added only when the read type is valid and holds a BLOB, so a plain numeric channel
        /// gets one output.
        /// </summary>
        private void ResetOutputs()
        {
            _outputs.Clear();
            if (Channel.IsEmpty) return;
            var readOutput = new ChannelReadOutput(this);
            _outputs.Add(readOutput);
            if (!readOutput.Type.IsValid || !IsTypeSavedToFile(readOutput.Type.ToAmrType())) return;
            
            _outputs.Add(new ChannelMetaOutput(this, "FileName", new PinDataType("String")));
            _outputs.Add(new ChannelMetaOutput(this, "FilePath", new PinDataType("String")));
        }

        /// <summary>
        /// Rebuilds the outputs before the undo action is created and before ResyncInstance, so the
        /// instance resyncs against the new ports. An undo action is made only while the undo
        /// engine is active, and it is added after the resync inside the same transaction.
        /// </summary>
        private void OnChannelChanged(ChannelInfo prevChannel)
        {
            _outputs.Clear();
            ResetOutputs();

            ChangeService?.BeginTransaction();
            try
            {
                RepoChannelChangeUndoAction undoAction = null;
                if ((ChangeService != null) && ChangeService.IsUndoEngineActive)
                {
                    undoAction = new RepoChannelChangeUndoAction(this, prevChannel);
                }

                ResyncInstance();

                if (undoAction != null)
                    ChangeService.UndoEngine.AddUndoAction(undoAction);
            }
            finally
            {
                ChangeService?.EndTransaction();
            }
        }

        /// <summary>
        /// Finds the matching item in a cloned program through the attached instance. Returns null
        /// if the sibling's filter type is of another kind.
        /// </summary>
        public ChannelAccessRepoItem FindSibling(ProgramModel clonedModel)
        {
            return Instance.FindSibling(clonedModel).FilterType as ChannelAccessRepoItem;
        }

        public IRepoOutput FindOutput(string name)
        {
            // Returns the first output whose name matches exactly, compared ordinally and
            // case-sensitively, or null if none matches.
            return _outputs.Where(output => output.Name.Equals(name)).FirstOrDefault();
        }

        /// <summary>
        /// Restricts the item to the Acquire section, which is also its DefaultSection.
        /// </summary>
        protected override bool CanUseInSection(MacrofilterVariantSectionType sectionType)
        {
            return sectionType == MacrofilterVariantSectionType.Acquire;
        }
    }
}
