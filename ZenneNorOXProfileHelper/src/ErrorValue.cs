namespace ZenneNor.OXProfileHelper
{
    /// <summary>
    /// The program's exit codes.
    /// </summary>
    public enum ErrorValue
    {
        NO_ERROR = 0,
        INVALID_COMMANDLINE_ARGS,
        ERROR_GETTING_HELPER_CLASS,
        ERROR_ADDING_PROFILE,
        ERROR_ADDING_SERVICE,
        ERROR_CONFIGURING_SERVICE,
    }
}
