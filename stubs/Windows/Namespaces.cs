// Stand-in for the Windows Runtime: namespaces that the library's files import and never use,
// declared empty so that their using lines compile.
namespace Windows.ApplicationModel.Core
{
}

namespace Windows.Foundation.Collections
{
}

namespace Windows.System.Profile
{
}

namespace Windows.UI.Core
{
}

namespace Windows.UI.ViewManagement
{
}

namespace Windows.UI.Xaml
{
}

namespace Windows.UI.Xaml.Controls
{
}

namespace Windows.UI.Xaml.Controls.Primitives
{
}

namespace Windows.UI.Xaml.Data
{
}

namespace Windows.UI.Xaml.Input
{
}

namespace Windows.UI.Xaml.Interop
{
}

namespace Windows.UI.Xaml.Media
{
}

namespace Windows.UI.Xaml.Navigation
{
}
