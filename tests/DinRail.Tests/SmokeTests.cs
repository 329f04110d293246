using Xunit;
namespace DinRail.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs() { Assert.NotNull(new Rate.TimeSegment()); }
    }
}
