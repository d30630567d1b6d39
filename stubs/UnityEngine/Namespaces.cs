// Stand-in for the Unity namespaces that the game imports but takes nothing from (UnityEngine.iOS,
// UnityEngine.SceneManagement): a namespace exists only with a type in it, so each holds an internal
// placeholder.
namespace UnityEngine.iOS
{
	internal static class IOSPlaceholder { }
}

namespace UnityEngine.SceneManagement
{
	internal static class SceneManagementPlaceholder { }
}
