using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Linq;

namespace BravaRex {
    /// <summary> Csharp-Wrapper for selriren::OcrResult.</summary>
    ///
    /// <remarks> 
    /// <span class='tag'>Structs</span> </remarks>
    ///
    /// <param name="box">Box.</param>
    /// <param name="value">Value.</param>
    /// <param name="score">Score.</param>
    /// <param name="contrast">Contrast.</param>
    /// 
    [DebuggerDisplay("Value={Value}, Score={Score}, Contrast={Contrast}")]
    public class OcrResult {
        /// <summary>
        /// Stores its arguments without checks, and value may be null.
        /// </summary>
        public OcrResult (Rectangle2D box, string value, float score, float contrast) {
            m_box = box;
            m_value = value;
            m_score = score;
            m_contrast = contrast;
        }

        private Rectangle2D m_box;

        /// <summary> Gets or sets the struct field Box.</summary>
        ///
        /// <value> `Rectangle2D`.</value>
        ///
        public Rectangle2D Box {
            get { return m_box; }
            set { m_box = value; }
        }

        private string m_value;

        /// <summary> Gets or sets the struct field Value.</summary>
        ///
        /// <value> `System.String`.</value>
        ///
        public string Value {
            get { return m_value; }
            set { m_value = value; }
        }

        private float m_score;

        /// <summary> Gets or sets the struct field Score.</summary>
        ///
        /// <value> `System.Single`.</value>
        ///
        public float Score {
            get { return m_score; }
            set { m_score = value; }
        }

        private float m_contrast;

        /// <summary> Gets or sets the struct field Contrast.</summary>
        ///
        /// <value> `System.Single`.</value>
        ///
        public float Contrast {
            get { return m_contrast; }
            set { m_contrast = value; }
        }

        /// <summary> Returns true if the contents of left and right are equal.</summary>
        ///
        /// <param name="lhs"> Left.</param>
        /// <param name="rhs"> Right.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(OcrResult lhs, OcrResult rhs)
        {
            return lhs==null? rhs==null: lhs.Equals(rhs);
        }

        /// <summary> Returns true if the contents of this and other are equal.</summary>
        ///
        /// <param name="other"> Other.</param>
        ///
        /// <returns> `System.Boolean`.</returns>
        ///
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(OcrResult other) {
            if (other==null) return false;
            // A null m_value equals only another null m_value. The floats use Single.Equals, so
            // NaN equals NaN.
            var r = m_box.Equals(other.m_box) && string.Equals(m_value, other.m_value) && m_score.Equals(other.m_score) && m_contrast.Equals(other.m_contrast);
            GC.KeepAlive(this);
            return r;
        }

        /// <remarks> See <see cref="BravaRex.OcrResult.Equals(BravaRex.OcrResult)"/>.</remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var t = obj.GetType();
            // A derived instance never equals a base-typed instance.
            if (GetType() != t) { GC.KeepAlive(this); return false; }
            return this.Equals((OcrResult)obj);
        }

        /// <remarks>Creates a 32-bit hash from the contents of the struct</remarks>
        public override int GetHashCode() {
            // XOR makes the hash ignore field order, and equal fields cancel each other out. A
            // null m_value hashes as 0.
            var hash = m_box.GetHashCode() ^ (m_value == null ? 0 : m_value.GetHashCode()) ^ m_score.GetHashCode() ^ m_contrast.GetHashCode();
            GC.KeepAlive(this); return hash;
        }

        /// <remarks>Copies the contents of rhs.</remarks>
        [SpecialName]
        public void @op_Assign(OcrResult rhs) {
            // Strings are immutable, so sharing the reference has the effect of a copy.
            m_box = rhs.m_box; m_value = rhs.m_value; m_score = rhs.m_score; m_contrast = rhs.m_contrast;
        }
    }
}
