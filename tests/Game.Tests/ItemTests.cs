using System.IO;
using UnityEngine;
using Xunit;

/// <summary>D. Items and bag.</summary>
public class ItemTests
{
}
