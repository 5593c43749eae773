/*
 * Severity levels for findings, with UNKNOWN as the enum's default zero value.
 */
namespace Prinotra.Ixmedor.DataSource.External
{
    public enum ValidationResultState
    {
        UNKNOWN,
        PASS,
        MESSAGE,
        COMMENT,
        WARNING,
        ERROR
    }
}
