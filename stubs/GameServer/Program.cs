// Stand-in for the game's servers: runs the login server and the game server on 127.0.0.1 until
// "quit" on standard input or killed.
using System;
using System.Threading;

static class Program
{
    static void Main()
    {
        GameServer server = GameServer.Start(8650, 8651);
        server.AddGiftCode("WELCOME", "launch", (1, 2, 500));   // a gift code to try from the host (the README names it)
        server.FunctionShields[(byte)FunctionShieldType.ChangeName] = (byte)FunctionShieldState.Open;   // renaming, on the player detail
        server.Announcement = "Double rewards at sea this weekend!";   // the notice the settings show
        server.AddRole(1, "Drake");   // another player's role on Atlantic, id 1, for an invite code
        Console.WriteLine("login server " + server.LoginUrl);
        Console.WriteLine("game server 127.0.0.1:" + server.TcpPort);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") { }
        if (line == null) Thread.Sleep(Timeout.Infinite);   // no input: run until killed
        server.Stop();
    }
}
