/*
 * Exposes fixed build metadata as static read-only properties whose getters return constants.
 * Major, Minor and Build feed the version fields that CreateAvdataFile writes into its header.
 */
using System;

static class AssemblyVersion
{
    public static Version Version { get { return new Version("5.4.0.9647"); } }
    public static int Minor { get { return 4; } }
    public static int Major { get { return 5; } }
    public static int Build { get { return 0; } }
    public static int Revision { get { return 73647; } }
    public static int RevisionShifted { get { return 9647; } }
    public static string Copyright { get { return "Copyright © Contoso Ltd. 2007-2024"; } }
    public static DateTime CompilationDate { get { return new DateTime(2024, 2, 9); } }
    public static bool IsTrunk { get { return false; } }
}
