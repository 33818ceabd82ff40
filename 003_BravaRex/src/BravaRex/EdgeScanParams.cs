namespace BravaRex
{
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

/// <summary>
/// Parameters of scanning a profile for edges.
/// </summary>
[DebuggerDisplay("ProfileInterpolation={ProfileInterpolation}, SmoothingStdDev={SmoothingStdDev}, MinMagnitude={MinMagnitude}, EdgeTransition={EdgeTransition}")]
public struct EdgeScanParams
{
    public EdgeScanParams(ProfileInterpolationMethod profileInterpolation, float smoothingStdDev, float minMagnitude, EdgeTransition edgeTransition)
    {
        m_profileInterpolation = profileInterpolation;
        m_smoothingStdDev = smoothingStdDev;
        m_minMagnitude = minMagnitude;
        m_edgeTransition = edgeTransition;
    }

    /// <summary>
    /// The native value has the layout of this struct.
    /// </summary>
    internal unsafe EdgeScanParams(selriren.EdgeScanParams* native)
    {
        this = *(EdgeScanParams*)native;
    }

    public static EdgeScanParams Default { get { return new EdgeScanParams(); } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(EdgeScanParams lhs, EdgeScanParams rhs)
    {
        return lhs.Equals(rhs);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(EdgeScanParams other)
    {
        return m_profileInterpolation.Equals(other.m_profileInterpolation) && m_smoothingStdDev.Equals(other.m_smoothingStdDev) && m_minMagnitude.Equals(other.m_minMagnitude) && m_edgeTransition.Equals(other.m_edgeTransition);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        return obj is EdgeScanParams && Equals((EdgeScanParams)obj);
    }

    public override int GetHashCode()
    {
        return m_profileInterpolation.GetHashCode() ^ m_smoothingStdDev.GetHashCode() ^ m_minMagnitude.GetHashCode() ^ m_edgeTransition.GetHashCode();
    }

    public override string ToString()
    {
        return string.Format("{0}, {1}, {2}, {3}", ProfileInterpolation, SmoothingStdDev, MinMagnitude, EdgeTransition);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe selriren.EdgeScanParams* Marshal(selriren.EdgeScanParams* native)
    {
        *(EdgeScanParams*)native = this;
        return native;
    }

    public ProfileInterpolationMethod ProfileInterpolation { get { return m_profileInterpolation; } set { m_profileInterpolation = value; } }

    public float SmoothingStdDev { get { return m_smoothingStdDev; } set { m_smoothingStdDev = value; } }

    public float MinMagnitude { get { return m_minMagnitude; } set { m_minMagnitude = value; } }

    public EdgeTransition EdgeTransition { get { return m_edgeTransition; } set { m_edgeTransition = value; } }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(EdgeScanParams lhs, EdgeScanParams rhs)
    {
        return lhs.m_profileInterpolation == rhs.m_profileInterpolation && lhs.m_smoothingStdDev == rhs.m_smoothingStdDev && lhs.m_minMagnitude == rhs.m_minMagnitude && lhs.m_edgeTransition == rhs.m_edgeTransition;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(EdgeScanParams lhs, EdgeScanParams rhs)
    {
        return !(lhs == rhs);
    }

    ProfileInterpolationMethod m_profileInterpolation;
    float m_smoothingStdDev;
    float m_minMagnitude;
    EdgeTransition m_edgeTransition;
}
}
