// Namespaces that the code imports but uses nothing from; each holds one empty type so that the
// using directives resolve.
namespace UWP_Refactor.Factories { static class FactoriesNamespace { } }
namespace UWP_Refactor.Services { static class ServicesNamespace { } }
namespace UWP_Refactor.Controls { static class ControlsNamespace { } }
namespace UWP_Refactor.UserControls { static class UserControlsNamespace { } }
namespace UWP_Refactor.Views { static class ViewsNamespace { } }
namespace UWP_Refactor.Views.Pridara { static class PridaraNamespace { } }
