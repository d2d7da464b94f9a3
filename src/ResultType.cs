/*
 * Kinds of command result; tests expect stdout Normal, stderr Error.
 */
namespace Firebird.DDEX.Provider.Installer {
    public enum ResultType {
        NOT_SPECIFIED,
        Normal,
        Warning,
        Error,
    }
}
