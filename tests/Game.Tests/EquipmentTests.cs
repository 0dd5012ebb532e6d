using System.IO;
using UnityEngine;
using Xunit;

/// <summary>C. Equipment, gems, runes, medals, relics.</summary>
public class EquipmentTests
{
    [Fact]
    public void Smoke()
    {
        Client.EnterLobby();
    }
}
