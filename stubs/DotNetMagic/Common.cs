// Stand-in for the docking/menu/toolbar/tab library the GUI was built on (namespaces Crownwood.DotNetMagic.*):
// a small working replacement on top of System.Windows.Forms with only the types and members the GUI uses.
// This file: the namespaces the GUI imports and the shared look-and-feel enums (accepted, without effect).
namespace Crownwood.DotNetMagic
{
	internal class NamespaceAnchor { }
}

namespace Crownwood.DotNetMagic.Forms
{
	internal class NamespaceAnchor { }
}

namespace Crownwood.DotNetMagic.Common
{
	public enum VisualStyle { IDE, Office2003 }

	public enum LayoutDirection { Horizontal }

	public enum ButtonStyle { Standard, PushButton, ToolBarButton }
}
