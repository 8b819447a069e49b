/*
 * Checks that constructing a Host replaces the current IDE bridge with a new one whose mailslot
 * number is one higher than before.
 */
using System;
using System.Text.RegularExpressions;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void InitLeavesAnIdeBridgeWithTheNextMailslotId()
		{
			new Host();
			rational_ide first = rational_ide.GetIDE();
			Assert.NotNull(first);
			Match name = Regex.Match(first.GetMailslotName(), @"^vsnet_\*ide\*_x(\d+)$");
			Assert.True(name.Success, first.GetMailslotName());

			new Host();
			rational_ide second = rational_ide.GetIDE();
			Assert.NotSame(first, second);
			// A first suffix of 7 must give _x8.
			Assert.Equal("vsnet_*ide*_x" + (int.Parse(name.Groups[1].Value) + 1), second.GetMailslotName());
		}
	}
}
