using System.IO;
using UnityEngine;
using Xunit;

/// <summary>J. Social: mail, chat, mentor and apprentice.</summary>
public class SocialTests
{
}
