/*
 * Defines plain managed value types for camera setup: AnnotatedPoint2D pairs two Point2D values,
 * and three parameter classes hold the basic numbers of a telecentric, a pinhole and a line-scan
 * camera. None of them touches native memory. Each compares field by field with Equals and
 * combines its field hash codes with XOR. The parameter classes also offer op_Assign to copy
 * another instance's fields into themselves. Their properties have setters only, so within these
 * types the fields are read back only by Equals, GetHashCode and op_Assign.
 */
using System;

namespace BravaRex
{
    #region Structs ------------------------------------------------

    [System.Diagnostics.DebuggerDisplay("IsDefault={IsDefault}")]
    public partial struct AnnotatedPoint2D
    {
        private Point2D m_point;
        private Point2D m_annotation;

        public AnnotatedPoint2D(Point2D point, Point2D annotation)
        {
            m_point = point;
            m_annotation = annotation;
        }

        /// <summary>
        /// A struct cannot be null, so this just forwards to the instance comparison.
        /// </summary>
        public static bool Equals(AnnotatedPoint2D lhs, AnnotatedPoint2D rhs)
        {
            return lhs.Equals(rhs);
        }

        public bool Equals(AnnotatedPoint2D other)
        {
            return ((m_point.Equals(other.m_point) && m_annotation.Equals(other.m_annotation)));
        }

        /// <summary>
        /// Checks the exact type before unboxing, so a boxed value of another type returns false
        /// instead of throwing InvalidCastException.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Type type = obj.GetType();
            if (this.GetType() != type)
            {
                return false;
            }
            return Equals((AnnotatedPoint2D)obj);
        }

        /// <summary>
        /// Uses Point2D's == operator, whereas the Equals methods use Point2D.Equals; both require
        /// the point and the annotation to match.
        /// </summary>
        public static bool operator ==(AnnotatedPoint2D lhs, AnnotatedPoint2D rhs)
        {
            return ((lhs.m_point == rhs.m_point && lhs.m_annotation == rhs.m_annotation));
        }

        public static bool operator !=(AnnotatedPoint2D lhs, AnnotatedPoint2D rhs)
        {
            return (!(lhs == rhs));
        }

        /// <summary>
        /// XOR is symmetric, so (a, b) and (b, a) get the same hash, and any value whose point
        /// equals its annotation hashes to 0.
        /// </summary>
        public override int GetHashCode()    { return ((m_annotation.GetHashCode() ^ m_point.GetHashCode())); }

        /// <summary>
        /// Produces "point, annotation" from each Point2D's own ToString.
        /// </summary>
        public override string ToString()
        {
            var annotation = Annotation;
            var point = Point;
            return string.Format("{0}, {1}", point, annotation);
        }

        /// <summary>
        /// True when this value equals AnnotatedPoint2D.Default through Equals, field by field.
        /// </summary>
        public bool IsDefault {
            get
            {
                var def = AnnotatedPoint2D.Default;
                return Equals(def);
            }
        }

        public Point2D Point
        {
            get
            {
                return this.m_point;
            }
            set
            {
                this.m_point = value;
            }
        }

        public Point2D Annotation
        {
            get
            {
                return this.m_annotation;
            }
            set
            {
                this.m_annotation = value;
            }
        }
    }
    #endregion // Structs 

    #region CameraBasicParams -------------------------------------

    [System.Diagnostics.DebuggerDisplay("Magnification={Magnification}, PrincipalPointX={PrincipalPointX}, PrincipalPointY={PrincipalPointY}")]
    public partial class TelecentricCameraBasicParams
    {
        private double m_magnification;
        private double m_principalPointX;
        private double m_principalPointY;

        /// <summary>
        /// Stores the arguments as given, with no range checks.
        /// </summary>
        public TelecentricCameraBasicParams(double magnification, double principalPointX,
                            double principalPointY)
        {
            m_magnification = magnification;
            m_principalPointX = principalPointX;
            m_principalPointY = principalPointY;
        }

        /// <summary>
        /// Two null references are equal; a null and an instance are not; otherwise the instance
        /// Equals decides.
        /// </summary>
        public static bool Equals(TelecentricCameraBasicParams lhs, TelecentricCameraBasicParams rhs)
        {
            if (lhs == null)
            {
                return (rhs == null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Uses double.Equals per field, which treats NaN as equal to NaN, so two instances with a
        /// NaN magnification compare equal even though NaN == NaN is false.
        /// </summary>
        public bool Equals(TelecentricCameraBasicParams other)
        {
            if (other == null)
            {
                return false;
            }
            bool result = ((this.m_magnification.Equals(other.m_magnification) && this.m_principalPointX.Equals(other.m_principalPointX) && this.m_principalPointY.Equals(other.m_principalPointY)));
            GC.KeepAlive(this);
            return (result);
        }
        
        /// <summary>
        /// An exact type match is required, so a derived instance never equals a base instance
        /// through this overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Type type = obj.GetType();
            if (this.GetType() != type)
            {
                return false;
            }
            return Equals((TelecentricCameraBasicParams)obj);
        }

        /// <summary>
        /// Equal fields cancel under XOR: (2.0, 5.0, 5.0) and (2.0, 1.0, 1.0) both reduce to the
        /// hash of 2.0. Equal objects still hash alike, so this only adds collisions.
        /// </summary>
        public override int GetHashCode()
        {
            int result = m_magnification.GetHashCode() ^ m_principalPointX.GetHashCode() ^ m_principalPointY.GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Setter only; the value is read back through the field in Equals, GetHashCode and
        /// op_Assign.
        /// </summary>
        public double Magnification
        {
            set
            {
                this.m_magnification = value;
            }
        }

        public double PrincipalPointX
        {
            set
            {
                this.m_principalPointX = value;
            }
        }

        public double PrincipalPointY
        {
            set
            {
                this.m_principalPointY = value;
            }
        }

        /// <summary>
        /// Copies every field of rhs into this existing instance, so all references to it see the
        /// new values; a null rhs throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void op_Assign(TelecentricCameraBasicParams rhs)
        {
            m_magnification = rhs.m_magnification;
            m_principalPointX = rhs.m_principalPointX;
            m_principalPointY = rhs.m_principalPointY;
        }
    }

    [System.Diagnostics.DebuggerDisplay("FocalLength={FocalLength}, PrincipalPointX={PrincipalPointX}, PrincipalPointY={PrincipalPointY}")]
    public class PinholeCameraBasicParams
    {
        private System.Nullable<double> m_focalLength;
        private double m_principalPointX;
        private double m_principalPointY;

        /// <summary>
        /// A null focal length is stored as null and takes part in equality as a value of its own.
        /// </summary>
        public PinholeCameraBasicParams(System.Nullable<double> focalLength, double principalPointX,
                            double principalPointY)
        {
            m_focalLength = focalLength;
            m_principalPointX = principalPointX;
            m_principalPointY = principalPointY;
        }

        public static bool Equals(PinholeCameraBasicParams lhs, PinholeCameraBasicParams rhs)
        {
            if (lhs == null)
            {
                return (rhs == null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Nullable&lt;double&gt;.Equals treats two missing focal lengths as equal and a missing
        /// one as unequal to any number; the coordinates use double.Equals.
        /// </summary>
        public bool Equals(PinholeCameraBasicParams other)
        {
            if (other == null)
            {
                return false;
            }
            bool result = ((this.m_focalLength.Equals(other.m_focalLength) && this.m_principalPointX.Equals(other.m_principalPointX) && this.m_principalPointY.Equals(other.m_principalPointY)));
            GC.KeepAlive(this);
            return (result);
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Type type = obj.GetType();
            if (this.GetType() != type)
            {
                return false;
            }
            return Equals((PinholeCameraBasicParams)obj);
        }

        /// <summary>
        /// A missing focal length hashes to 0 and drops out of the XOR, so (null, 3.0, 4.0) hashes
        /// to hash(3.0) ^ hash(4.0).
        /// </summary>
        public override int GetHashCode()
        {
            int result = m_focalLength.GetHashCode() ^ m_principalPointX.GetHashCode() ^ m_principalPointY.GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        public System.Nullable<double> FocalLength
        {
            set
            {
                this.m_focalLength = value;
            }
        }

        public double PrincipalPointX
        {
            set
            {
                this.m_principalPointX = value;
            }
        }

        public double PrincipalPointY
        {
            set
            {
                this.m_principalPointY = value;
            }
        }

        /// <summary>
        /// Field-by-field copy from rhs, including a null focal length.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void op_Assign(PinholeCameraBasicParams rhs)
        {
            m_focalLength = rhs.m_focalLength;
            m_principalPointX = rhs.m_principalPointX;
            m_principalPointY = rhs.m_principalPointY;
        }
    }

    [System.Diagnostics.DebuggerDisplay("FocalLength={FocalLength}, PrincipalPointX={PrincipalPointX}, VelocityInvY={VelocityInvY}, SensorYaw={SensorYaw}, PlaneRoll={PlaneRoll}")]
    public class LineScanCameraBasicParams
    {
        private System.Nullable<double> m_focalLength;
        private double m_principalPointX;
        private double m_velocityInvY;
        private double m_sensorYaw;
        private double m_planeRoll;
        private double m_planeDistance;

        /// <summary>
        /// Stores all six arguments unchecked; focalLength may be null.
        /// </summary>
        public LineScanCameraBasicParams(System.Nullable<double> focalLength, double principalPointX,
                            double velocityInvY, double sensorYaw, double planeRoll, double planeDistance)
        {
            m_focalLength = focalLength;
            m_principalPointX = principalPointX;
            m_velocityInvY = velocityInvY;
            m_sensorYaw = sensorYaw;
            m_planeRoll = planeRoll;
            m_planeDistance = planeDistance;
        }

        public static bool Equals(LineScanCameraBasicParams lhs, LineScanCameraBasicParams rhs)
        {
            if (lhs == null)
            {
                return (rhs == null);
            }
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// All six fields must match: the focal length by Nullable equality, where null equals only
        /// null, and the rest by double.Equals.
        /// </summary>
        public bool Equals(LineScanCameraBasicParams other)
        {
            if (other == null)
            {
                return false;
            }
            bool result = ((this.m_focalLength.Equals(other.m_focalLength) && this.m_principalPointX.Equals(other.m_principalPointX) && this.m_velocityInvY.Equals(other.m_velocityInvY) && this.m_sensorYaw.Equals(other.m_sensorYaw) && this.m_planeRoll.Equals(other.m_planeRoll) && this.m_planeDistance.Equals(other.m_planeDistance)));
            GC.KeepAlive(this);
            return (result);
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Type type = obj.GetType();
            if (this.GetType() != type)
            {
                return false;
            }
            return Equals((LineScanCameraBasicParams)obj);
        }

        public override int GetHashCode()
        {
            // XOR over six fields, so any two fields holding the same double cancel; sensorYaw =
            // planeRoll = 0.5 adds nothing to the result.
            int result = m_focalLength.GetHashCode() ^ m_principalPointX.GetHashCode() ^ m_velocityInvY.GetHashCode() ^ m_sensorYaw.GetHashCode() ^ m_planeRoll.GetHashCode() ^ m_planeDistance.GetHashCode();
            GC.KeepAlive(this);
            return result;
        }

        public System.Nullable<double> FocalLength
        {
            set
            {
                this.m_focalLength = value;
            }
        }

        public double PrincipalPointX
        {
            set
            {
                this.m_principalPointX = value;
            }
        }

        public double VelocityInvY
        {
            set
            {
                this.m_velocityInvY = value;
            }
        }

        public double SensorYaw
        {
            set
            {
                this.m_sensorYaw = value;
            }
        }

        public double PlaneRoll
        {
            set
            {
                this.m_planeRoll = value;
            }
        }

        public double PlaneDistance
        {
            set
            {
                this.m_planeDistance = value;
            }
        }

        /// <summary>
        /// Copies all six fields from rhs onto this instance in declaration order.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void op_Assign(LineScanCameraBasicParams rhs)
        {
            m_focalLength = rhs.m_focalLength;
            m_principalPointX = rhs.m_principalPointX;
            m_velocityInvY = rhs.m_velocityInvY;
            m_sensorYaw = rhs.m_sensorYaw;
            m_planeRoll = rhs.m_planeRoll;
            m_planeDistance = rhs.m_planeDistance;
        }
    }
    #endregion // CameraBasicParams 
}
