// Stand-in for WinMsgs of the maker's utility library (AnyUtilsLib), which is not served.
namespace AnyUtilsLib {
    /// <summary>
    /// Window message numbers.
    /// </summary>
    public enum WinMsgs {
        WM_QUERYENDSESSION = 0x0011,
    }
}
