// Stand-in for Microsoft.Office.Core (Office's shared type library): only what the add-in names.
namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}
