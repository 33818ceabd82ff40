/*
 * Describes the main output port of a channel-access item, which delivers the channel's data under
 * the channel's own type. The type is fixed from the parent's channel when the port is built,
 * while the name and tip follow the parent's current channel. The port is visible by default and
 * is matched in cloned programs and other items by name.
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
    public class ChannelReadOutput : IRepoOutput, IRepoPort, ISiblingFinder<ChannelReadOutput>
    {

        private readonly ChannelAccessRepoItem _parent;
        private readonly PinDataType _type;

        internal ChannelReadOutput(ChannelAccessRepoItem parent)
        {
            _parent = parent;
            // A null or empty channel type maps to UnknownType instead of a named type.
            _type = String.IsNullOrEmpty(parent.Channel.Type) ? PinDataType.UnknownType : new PinDataType(parent.Channel.Type);
            PersistentProperties = _type.GetProperties().Where(p => p.IsPersistent).Select(p => p.Name).ToArray();
        }
        public ProgramModel ParentProgram => _parent.ParentProgram;

        ChannelReadOutput ISiblingFinder<ChannelReadOutput>.FindSibling(ProgramModel clonedModel)
        {
            return _parent.FindSibling(clonedModel).FindOutput(Name) as ChannelReadOutput;
        }
        /// <summary>
        /// Example: channel Image gives outImage, which a metadata output of the same channel
        /// extends with its suffix.
        /// </summary>
        public string Name => "out" + _parent.Channel.Name;
        public string Tip => Translator.Tr("Filmstrip '{0}' channel output.", _parent.Channel.Name);
        public PinDataType Type => _type;
        public bool IsValid => Type?.IsValid ?? false;

        IRepoPort IRepoPort.GetCounterpartInOtherRepoItem(IRepoItem repoItem)
        {
            return (repoItem is ChannelAccessRepoItem repo) ? repo.Outputs.Where(output => output.Name.Equals(Name)).FirstOrDefault() : null;
        }

        internal ChannelReadOutput Clone(ChannelAccessRepoItem newParent)
        {
            // Builds the port again from the new parent instead of copying the type, so the type
            // is read from that parent's channel.
            var result = new ChannelReadOutput(newParent);
            return result;
        }

        PortDefaultHiddenState IRepoPort.DefaultHiddenState => PortDefaultHiddenState.Visible;

        string[] IRepoOutput.PortsExpandedByDefault => System.Array.Empty<string>();
        public string[] PersistentProperties { get; }
        bool IRepoOutput.IsDiagnostic => false;

        PortPropertyName IRepoPort.Property => PortPropertyName.Empty;
        bool IRepoOutput.CanHideInResults => true;
    }
}
