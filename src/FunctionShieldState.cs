/// <summary>
/// One-byte state of a switchable function: 0 closed, 1 open.
/// </summary>
public enum FunctionShieldState : byte
{
    Close = 0,
    Open = 1,
}
