// Namespaces that src names in a using directive but takes nothing from. An empty namespace
// declaration does not make "using X;" legal, so each holds one unused internal placeholder type.

namespace XmlConfig { internal static class NamespaceMarker {} }
namespace BRANELOR.Rpc.Packets { internal static class NamespaceMarker {} }
namespace AppDataExample { internal static class NamespaceMarker {} }
namespace Common.ResData { internal static class NamespaceMarker {} }
namespace Kit.IO { internal static class NamespaceMarker {} }
namespace RankMessage { internal static class NamespaceMarker {} }
namespace ProtocalType { internal static class NamespaceMarker {} }
namespace Net { internal static class NamespaceMarker {} }
namespace MsgPacket_League_Client { internal static class NamespaceMarker {} }
namespace LogicResult { internal static class NamespaceMarker {} }
namespace Logic.Guide { internal static class NamespaceMarker {} }
