using Util;

/// <summary>
/// Decodes the server messages of one part of the game.
/// </summary>
public interface IAction
{
    void ProcessMessage(ushort msgId, ByteBuffer buffer);
}
