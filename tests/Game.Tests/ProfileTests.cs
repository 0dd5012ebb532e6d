using System.IO;
using UnityEngine;
using Xunit;

/// <summary>L. Profile, settings, city, misc.</summary>
public class ProfileTests
{
}
