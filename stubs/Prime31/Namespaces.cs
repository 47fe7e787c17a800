// Stand-in for namespaces the game names only in using lines (Prime31's P31RestKit and P31.ThinMonoBehaviour,
// Chartboost, PowerSocial, SampleClassLibrary): another assembly sees a namespace only through a type in it.
namespace P31RestKit { internal static class Namespace { } }
namespace P31.ThinMonoBehaviour { internal static class Namespace { } }
namespace Chartboost { internal static class Namespace { } }
namespace PowerSocial { internal static class Namespace { } }
namespace SampleClassLibrary { internal static class Namespace { } }
