using Xunit;

public class StartupTests
{
	[Fact]
	public void Smoke()
	{
		Assert.Equal(0, Module1._initializedCount);
	}
}
