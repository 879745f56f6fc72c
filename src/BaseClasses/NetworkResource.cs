/*
 * Sequential layout and automatic character set keep these fields in the order and string form
 * that the native network-connection API reads.
 */
using System.Runtime.InteropServices;

namespace Garbenix.BaseClasses
{
    /// <summary>
    /// Win32 NETRESOURCE (modNetWork.WNetUseConnection)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct NetworkResource
    {
        public uint Scope;
        public uint Type;
        public uint DisplayType;
        public uint Usage;
        public string LocalName;
        public string RemoteName;
        public string Comment;
        public string Provider;
    }
}
