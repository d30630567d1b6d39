// Stand-in for namespaces that game files name in a `using` but take no type from (Tacticsoft,
// PygmyMonkey.CloudSave, GameConfig, Common): a namespace needs one type to exist.
namespace Tacticsoft { internal static class Placeholder { } }
namespace PygmyMonkey.CloudSave { internal static class Placeholder { } }
namespace GameConfig { internal static class Placeholder { } }
namespace Common { internal static class Placeholder { } }
