using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void Placeholder() { Assert.True(true); }
	}
}
