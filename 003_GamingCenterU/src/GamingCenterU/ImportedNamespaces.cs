// Namespaces that the code imports but uses nothing from; each holds one empty type so that the
// using directives resolve.
namespace GamingCenterU.ViewModels.MessageCenter { static class MessageCenterNamespace { } }
namespace GamingCenterU.ViewModels.SubFunctions { static class SubFunctionsNamespace { } }
namespace GamingCenterU.Devices { static class DevicesNamespace { } }
namespace GamingCenterU.Util { static class UtilNamespace { } }
namespace GamingCenterU.Util.Json { static class JsonNamespace { } }
namespace GamingCenterU.Interface { static class InterfaceNamespace { } }
