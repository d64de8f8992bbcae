// Stand-in for the Office core type library (Microsoft.Office.Core): the members the add-in
// calls, nothing more.
namespace Microsoft.Office.Core
{
    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }
}
