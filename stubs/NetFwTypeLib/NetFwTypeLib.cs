// Stand-in for the Windows Firewall COM type library (hnetcfg, NetFwTypeLib): the interfaces and the enum
// that ProjectInstaller uses, declared as COM interop with the type library's IIDs and members in vtable order.
// Members the installer never calls keep their slot with plain types.
using System;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    public enum NET_FW_SCOPE_
    {
        NET_FW_SCOPE_ALL = 0,
        NET_FW_SCOPE_LOCAL_SUBNET = 1,
        NET_FW_SCOPE_CUSTOM = 2,
        NET_FW_SCOPE_MAX = 3
    }

    [ComImport, Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwMgr
    {
        INetFwPolicy LocalPolicy { get; }
        int CurrentProfileType { get; }
        void RestoreDefaults();
        void IsPortAllowed(string imageFileName, int ipVersion, int portNumber, string localAddress, int ipProtocol, out object allowed, out object restricted);
        void IsIcmpTypeAllowed(int ipVersion, string localAddress, byte type, out object allowed, out object restricted);
    }

    [ComImport, Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile { get; }
        INetFwProfile GetProfileByType(int profileType);
    }

    [ComImport, Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwProfile
    {
        int Type { get; }
        bool FirewallEnabled { get; set; }
        bool ExceptionsNotAllowed { get; set; }
        bool NotificationsDisabled { get; set; }
        bool UnicastResponsesToMulticastBroadcastDisabled { get; set; }
        object RemoteAdminSettings { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        object IcmpSettings { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        object GloballyOpenPorts { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        object Services { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        INetFwAuthorizedApplications AuthorizedApplications { get; }
    }

    [ComImport, Guid("644EFD52-CCF9-486C-97A2-39F352570B30"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwAuthorizedApplications
    {
        int Count { get; }
        void Add(INetFwAuthorizedApplication app);
        void Remove(string imageFileName);
        INetFwAuthorizedApplication Item(string imageFileName);
        object _NewEnum { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
    }

    [ComImport, Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INetFwAuthorizedApplication
    {
        string Name { get; set; }
        string ProcessImageFileName { get; set; }
        int IpVersion { get; set; }
        NET_FW_SCOPE_ Scope { get; set; }
        string RemoteAddresses { get; set; }
        bool Enabled { get; set; }
    }
}
