/*
 * Lists WinInet failures as HRESULT constants for comparing against error codes reported by the
 * platform. Each value puts a Win32 WinInet error number under the 0x8007 prefix, so the low 16
 * bits hold that number. For example, 0x80072EE1 has low word 0x2EE1, which is 12001. The
 * constants are ordered by value and grouped into general internet, FTP, Gopher and HTTP ranges.
 */
using System;

namespace ZenneNor.Interop
{
#pragma warning disable 1591

    /// <summary>
    /// The class holds only const fields, and C# copies const values into the assemblies that use
    /// them. Editing a value here therefore takes effect elsewhere only after those assemblies are
    /// rebuilt.
    /// </summary>
    public static class WinInet
    {
        /// <summary>
        /// The literal 0x80072EE1 is a uint, 2147954401, which is above Int32.MaxValue. A checked
        /// constant conversion would not compile, so unchecked keeps the same 32 bits and yields
        /// -2147012895. Int32 matches the type of Exception.HResult, so values compare directly
        /// without casts.
        /// </summary>
        public const Int32 ERROR_INTERNET_OUT_OF_HANDLES = unchecked((Int32)0x80072EE1);
        public const Int32 ERROR_INTERNET_TIMEOUT = unchecked((Int32)0x80072EE2);
        public const Int32 ERROR_INTERNET_EXTENDED_ERROR = unchecked((Int32)0x80072EE3);
        public const Int32 ERROR_INTERNET_INTERNAL_ERROR = unchecked((Int32)0x80072EE4);
        public const Int32 ERROR_INTERNET_INVALID_URL = unchecked((Int32)0x80072EE5);
        public const Int32 ERROR_INTERNET_UNRECOGNIZED_SCHEME = unchecked((Int32)0x80072EE6);
        public const Int32 ERROR_INTERNET_NAME_NOT_RESOLVED = unchecked((Int32)0x80072EE7);
        public const Int32 ERROR_INTERNET_PROTOCOL_NOT_FOUND = unchecked((Int32)0x80072EE8);
        public const Int32 ERROR_INTERNET_INVALID_OPTION = unchecked((Int32)0x80072EE9);
        public const Int32 ERROR_INTERNET_BAD_OPTION_LENGTH = unchecked((Int32)0x80072EEA);
        public const Int32 ERROR_INTERNET_OPTION_NOT_SETTABLE = unchecked((Int32)0x80072EEB);
        public const Int32 ERROR_INTERNET_SHUTDOWN = unchecked((Int32)0x80072EEC);
        public const Int32 ERROR_INTERNET_INCORRECT_USER_NAME = unchecked((Int32)0x80072EED);
        public const Int32 ERROR_INTERNET_INCORRECT_PASSWORD = unchecked((Int32)0x80072EEE);
        public const Int32 ERROR_INTERNET_LOGIN_FAILURE = unchecked((Int32)0x80072EEF);
        public const Int32 ERROR_INTERNET_INVALID_OPERATION = unchecked((Int32)0x80072EF0);
        public const Int32 ERROR_INTERNET_OPERATION_CANCELLED = unchecked((Int32)0x80072EF1);
        public const Int32 ERROR_INTERNET_INCORRECT_HANDLE_TYPE = unchecked((Int32)0x80072EF2);
        public const Int32 ERROR_INTERNET_INCORRECT_HANDLE_STATE = unchecked((Int32)0x80072EF3);
        public const Int32 ERROR_INTERNET_NOT_PROXY_REQUEST = unchecked((Int32)0x80072EF4);
        public const Int32 ERROR_INTERNET_REGISTRY_VALUE_NOT_FOUND = unchecked((Int32)0x80072EF5);
        public const Int32 ERROR_INTERNET_BAD_REGISTRY_PARAMETER = unchecked((Int32)0x80072EF6);
        public const Int32 ERROR_INTERNET_NO_DIRECT_ACCESS = unchecked((Int32)0x80072EF7);
        public const Int32 ERROR_INTERNET_NO_CONTEXT = unchecked((Int32)0x80072EF8);
        public const Int32 ERROR_INTERNET_NO_CALLBACK = unchecked((Int32)0x80072EF9);
        public const Int32 ERROR_INTERNET_REQUEST_PENDING = unchecked((Int32)0x80072EFA);
        public const Int32 ERROR_INTERNET_INCORRECT_FORMAT = unchecked((Int32)0x80072EFB);
        public const Int32 ERROR_INTERNET_ITEM_NOT_FOUND = unchecked((Int32)0x80072EFC);
        public const Int32 ERROR_INTERNET_CANNOT_CONNECT = unchecked((Int32)0x80072EFD);
        public const Int32 ERROR_INTERNET_CONNECTION_ABORTED = unchecked((Int32)0x80072EFE);
        public const Int32 ERROR_INTERNET_CONNECTION_RESET = unchecked((Int32)0x80072EFF);
        public const Int32 ERROR_INTERNET_FORCE_RETRY = unchecked((Int32)0x80072F00);
        public const Int32 ERROR_INTERNET_INVALID_PROXY_REQUEST = unchecked((Int32)0x80072F01);
        /// <summary>
        /// The value jumps from 0x80072F01 to 0x80072F04, and neither 0x80072F02 nor 0x80072F03 has
        /// a constant here. A range test between named constants would therefore also match codes
        /// that have no name in this class.
        /// </summary>
        public const Int32 ERROR_INTERNET_HANDLE_EXISTS = unchecked((Int32)0x80072F04);
        public const Int32 ERROR_INTERNET_SEC_CERT_DATE_INVALID = unchecked((Int32)0x80072F05);
        public const Int32 ERROR_INTERNET_SEC_CERT_CN_INVALID = unchecked((Int32)0x80072F06);
        public const Int32 ERROR_INTERNET_HTTP_TO_HTTPS_ON_REDIR = unchecked((Int32)0x80072F07);
        public const Int32 ERROR_INTERNET_HTTPS_TO_HTTP_ON_REDIR = unchecked((Int32)0x80072F08);
        public const Int32 ERROR_INTERNET_MIXED_SECURITY = unchecked((Int32)0x80072F09);
        public const Int32 ERROR_INTERNET_CHG_POST_IS_NON_SECURE = unchecked((Int32)0x80072F0A);
        public const Int32 ERROR_INTERNET_POST_IS_NON_SECURE = unchecked((Int32)0x80072F0B);
        /// <summary>
        /// The FTP group starts at 0x80072F4E, well past the internet group. None of the codes
        /// between 0x80072F0B and 0x80072F4E has a constant here.
        /// </summary>
        public const Int32 ERROR_FTP_TRANSFER_IN_PROGRESS = unchecked((Int32)0x80072F4E);
        public const Int32 ERROR_FTP_DROPPED = unchecked((Int32)0x80072F4F);
        /// <summary>
        /// The Gopher codes run contiguously from 0x80072F62 to 0x80072F6A.
        /// </summary>
        public const Int32 ERROR_GOPHER_PROTOCOL_ERROR = unchecked((Int32)0x80072F62);
        public const Int32 ERROR_GOPHER_NOT_FILE = unchecked((Int32)0x80072F63);
        public const Int32 ERROR_GOPHER_DATA_ERROR = unchecked((Int32)0x80072F64);
        public const Int32 ERROR_GOPHER_END_OF_DATA = unchecked((Int32)0x80072F65);
        public const Int32 ERROR_GOPHER_INVALID_LOCATOR = unchecked((Int32)0x80072F66);
        public const Int32 ERROR_GOPHER_INCORRECT_LOCATOR_TYPE = unchecked((Int32)0x80072F67);
        public const Int32 ERROR_GOPHER_NOT_GOPHER_PLUS = unchecked((Int32)0x80072F68);
        public const Int32 ERROR_GOPHER_ATTRIBUTE_NOT_FOUND = unchecked((Int32)0x80072F69);
        public const Int32 ERROR_GOPHER_UNKNOWN_LOCATOR = unchecked((Int32)0x80072F6A);
        /// <summary>
        /// The HTTP codes run contiguously from 0x80072F76 to 0x80072F7C, the highest value in the
        /// class.
        /// </summary>
        public const Int32 ERROR_HTTP_HEADER_NOT_FOUND = unchecked((Int32)0x80072F76);
        public const Int32 ERROR_HTTP_DOWNLEVEL_SERVER = unchecked((Int32)0x80072F77);
        public const Int32 ERROR_HTTP_INVALID_SERVER_RESPONSE = unchecked((Int32)0x80072F78);
        public const Int32 ERROR_HTTP_INVALID_HEADER = unchecked((Int32)0x80072F79);
        public const Int32 ERROR_HTTP_INVALID_QUERY_REQUEST = unchecked((Int32)0x80072F7A);
        public const Int32 ERROR_HTTP_HEADER_ALREADY_EXISTS = unchecked((Int32)0x80072F7B);
        public const Int32 ERROR_HTTP_REDIRECT_FAILED = unchecked((Int32)0x80072F7C);
    }
#pragma warning restore 1591
}
