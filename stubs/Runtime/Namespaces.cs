// Namespaces of the product's runtime library that the add-in imports but uses no type of.
// Each holds an internal marker only, so that the imports resolve.
namespace Rational.Console { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Config { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Log { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Map { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Project { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Provider { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Recorder { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Rfc.UiTypes { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Runtime { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.SFC { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Script { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Services.Cm.Implementations.File { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Util.File { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Vhdc { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Vp { internal static class NamespaceMarker { } }
namespace Rational.Test.Ft.Util.Win32 { internal static class NamespaceMarker { } }
