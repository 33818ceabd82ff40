/*
 * Describes an extra output port of a channel-access item that carries one named piece of file
 * metadata for the selected channel. Its name and tip are computed from the parent's current
 * channel on each access. Clones and siblings in a copied program are found by that name. The port
 * is hidden by default and is not diagnostic.
 */
using System;
using System.Diagnostics;
using System.Linq;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
    [DebuggerDisplay("{Name} {GetType()}")]
    public class ChannelMetaOutput : IRepoOutput, IRepoPort, ISiblingFinder<ChannelMetaOutput>
    {

        private readonly ChannelAccessRepoItem _parent;
        private readonly PinDataType _type;
        private readonly string _metadataName;

        internal ChannelMetaOutput(ChannelAccessRepoItem parent, string metadataName, PinDataType datatype)
        {
            _parent = parent;
            _type = datatype;
            _metadataName = metadataName;
            // Collects the names of the data type's persistent properties once, at construction.
            PersistentProperties = _type.GetProperties().Where(p => p.IsPersistent).Select(p => p.Name).ToArray();
        }
        public ProgramModel ParentProgram => _parent.ParentProgram;

        ChannelMetaOutput ISiblingFinder<ChannelMetaOutput>.FindSibling(ProgramModel clonedModel)
        {
            return _parent.FindSibling(clonedModel).FindOutput(Name) as ChannelMetaOutput;
        }
        /// <summary>
        /// Example: channel Image with metadata FileName gives outImageFileName. The name follows
        /// the parent if the parent's channel changes.
        /// </summary>
        public string Name => $"out{_parent.Channel.Name}{_metadataName}";
        public string Tip => Translator.Tr("Filmstrip '{0}' channel metadata output.", _parent.Channel.Name);
        public PinDataType Type => _type;
        public bool IsValid => Type?.IsValid ?? false;

        IRepoPort IRepoPort.GetCounterpartInOtherRepoItem(IRepoItem repoItem)
        {
            // Looks up the output with the same name in another channel-access item; any other
            // kind of item, or no match, gives null.
            return (repoItem is ChannelAccessRepoItem repo) ? repo.Outputs.Where(output => output.Name.Equals(Name)).FirstOrDefault() : null;
        }

        internal ChannelMetaOutput Clone(ChannelAccessRepoItem newParent)
        {
            // Carries over the metadata name and type; the port name then follows the new parent's
            // channel.
            var result = new ChannelMetaOutput(newParent, _metadataName, _type);
            return result;
        }

        PortDefaultHiddenState IRepoPort.DefaultHiddenState => PortDefaultHiddenState.Hidden;
        string[] IRepoOutput.PortsExpandedByDefault => System.Array.Empty<string>();
        public string[] PersistentProperties { get; }
        bool IRepoOutput.IsDiagnostic => false;

        PortPropertyName IRepoPort.Property => PortPropertyName.Empty;
        bool IRepoOutput.CanHideInResults => true;
    }
}
