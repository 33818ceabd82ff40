using System;
using WelreVio.Program;

namespace WelreVio.Data
{
    /// <summary>
    /// An image an editor draws its shapes over: taken from a port, a file or stored data.
    /// </summary>
    public class BackgroundImageResource : IDataResource
    {
        #region IDataResource members

        public bool IsDefault { get; set; }
        public string Caption { get; set; }
        public string MissingReason { get; set; }
        public string AdditionalInfo { get; set; }
        public string Identifier { get; set; }
        public Port Port { get; set; }
        public DataResourceSourceType Source { get; set; }
        /// <summary>An image computed by the program (a filter's output) is shown, not edited.</summary>
        public bool Calculated => Source == DataResourceSourceType.Output;
        public bool Enabled { get; set; } = true;

        #endregion

        /// <summary>The image (of type Image); null while it is not available.</summary>
        public Amr.Data Image { get; set; }
    }

    /// <summary>
    /// A coordinate system an editor's shapes may be placed in: a CoordinateSystem2D (origin, angle, scale).
    /// </summary>
    public class CoordinateSystemResource : IDataResource
    {
        public const string AbsoluteCaption = "Absolute";

        /// <summary>The image's own coordinates: origin (0, 0), no rotation, scale 1.</summary>
        public static CoordinateSystemResource GetAbsoluteSystem()
        {
            var transform = Amr.Type.Env.NewData("CoordinateSystem2D").asStruct();
            transform["Scale"].asReal().Value = 1f;
            return new CoordinateSystemResource { Transform = transform, Caption = AbsoluteCaption, Source = DataResourceSourceType.EmptyResource };
        }

        #region IDataResource members

        public bool IsDefault { get; set; }
        public string Caption { get; set; }
        public string MissingReason { get; set; }
        public string AdditionalInfo { get; set; }
        public string Identifier { get; set; }
        public Port Port { get; set; }
        public DataResourceSourceType Source { get; set; }
        public bool Calculated => false;
        public bool Enabled { get; set; } = true;

        #endregion

        /// <summary>The system as a CoordinateSystem2D.</summary>
        public Amr.Struct Transform { get; set; }
    }

    /// <summary>
    /// The state an editor keeps between openings (such as its view), handed back to it by the resource provider.
    /// </summary>
    public interface IEditorState
    {
    }
}

namespace TallaRo.Data.InlineEditors
{
    /// <summary>A change made in an edit plugin: the data as it is now and whether it is to be committed.</summary>
    public class EditPluginChangeEventArgs : EventArgs
    {
        public EditPluginChangeEventArgs(Amr.Data data, EditPluginChangeKind kind)
        {
            Data = data;
            Kind = kind;
        }

        public Amr.Data Data { get; }
        public EditPluginChangeKind Kind { get; }
    }
}
