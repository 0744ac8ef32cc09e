// Stand-in for SDK namespaces the scripts import but use nothing from (Tapjoy, DeviceKit, com.evnonor, SA.Common.Data, UnityEngine.UI, UnityEngine.Advertisements).
// A referenced assembly exposes a namespace only through a type in it, hence the internal markers.
namespace Tapjoy { internal static class NamespaceMarker { } }
namespace DeviceKit { internal static class NamespaceMarker { } }
namespace com.evnonor { internal static class NamespaceMarker { } }
namespace SA.Common.Data { internal static class NamespaceMarker { } }
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.Advertisements { internal static class NamespaceMarker { } }
