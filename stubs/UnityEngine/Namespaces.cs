// Stand-in for the Unity engine: namespaces that the code names in using lines but takes no type from.
namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.Events { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.Rendering { internal static class Namespace { } }
