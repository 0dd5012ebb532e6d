using System.IO;
using UnityEngine;
using Xunit;

/// <summary>H. Guild / league.</summary>
public class GuildTests
{
    [Fact]
    public void Smoke()
    {
        Client.EnterLobby();
    }
}
