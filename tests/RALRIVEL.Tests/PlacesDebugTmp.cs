using System.Linq;
using Xunit;
namespace RALRIVEL.Tests
{
    [Collection("app")]
    public class PlacesDebugTmp
    {
        readonly AppFixture fx;
        public PlacesDebugTmp(AppFixture fx) { this.fx = fx; fx.ToLogin(); }
        [Fact]
        public void Dump()
        {
            var a = fx.Do("location 41.8781 -87.6298");
            var b = fx.Do($"tap {fx.Find("Button: Clinics")}");
            fx.Device.WaitIdle(2000);
            Assert.True(false, a + "\n----\n" + b + "\n----\n" + fx.Screen + "\n----\n" + string.Join("\n", fx.ServerLog) + "\nERR:" + string.Join("\n", fx.Device.Loop.Errors));
        }
    }
}
