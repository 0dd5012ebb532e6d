using System.IO;
using UnityEngine;
using Xunit;

/// <summary>K. Daily tasks and rewards.</summary>
public class TaskTests
{
    [Fact]
    public void Smoke()
    {
        Client.EnterLobby();
    }
}
