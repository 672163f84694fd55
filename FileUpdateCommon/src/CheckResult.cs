/*
 * Holds one check outcome as a code, a message and a level, each settable, exposing the
 * ICheckResult members through plain fields with no validation.
 */
using FileUpdateCommon.Model;

/// <summary>
/// チェック結果を保持するクラスです
/// </summary>
internal sealed class CheckResult : ICheckResult
{
    private ICheckResult.Code errorCode;
    private string errorMessage;
    private ICheckResult.Level errorLevel;

    public CheckResult()
    {
    }

    public ICheckResult.Code ErrorCode { get => errorCode; set => errorCode = value; }
    public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
    public ICheckResult.Level ErrorLevel { get => errorLevel; set => errorLevel = value; }
}
