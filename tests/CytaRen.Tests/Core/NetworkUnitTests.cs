using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CytaRen.Core;
using Xunit;

namespace CytaRen.Tests.Core
{
  [Collection(HwComCollection.Name)]
  public class NetworkUnitTests : DeviceManagerTestBase
  {
    public NetworkUnitTests(NetworkUnitFixture fixture) : base(fixture)
    {
    }

    private Task<IDeviceInfo> FindUnit() => Find(Fixture.Unit.DeviceType);

    [Fact]
    public async Task AdditionalInfo_CpldSdCardsAndTransceivers()
    {
      var info = Assert.IsAssignableFrom<IFlexDeviceAdditionalDeviceInfo>(await Manager.GetAdditionalInfo(await FindUnit()));

      Assert.Equal(3, info.CpldVersion1);
      Assert.Equal(4, info.CpldVersion2);
      Assert.True(info.InternalSdCard);
      Assert.False(info.ExternalSdCard);
      Assert.Equal(new[] { "1 FlexRay", "2 CAN", "3 CAN", "4 CAN FD" }, info.TinyAssignments.Select(x => $"{x.Slot} {x.Name}"));
    }

    [Theory]
    [InlineData("image.s19", "firmware")]
    [InlineData("image.FPGA2", "fpga2")]
    public async Task FlashImage_UnitHoldsWholeFileForItsTarget(string fileName, string target)
    {
      // More than two chunks of a frame.
      var data = new byte[150001];
      new Random(1).NextBytes(data);
      var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + fileName);
      File.WriteAllBytes(path, data);
      try
      {
        var location = ImageFilenameHelper.GetTargetPath(path);
        Assert.Equal(target, location);
        Assert.True(await Manager.FlashImage(await FindUnit(), File.OpenRead(path), location));
        Assert.Equal(data, Fixture.Unit.Images[target]);
      }
      finally
      {
        File.Delete(path);
      }
    }

    [Fact]
    public async Task FailedRequests_GiveNullOrFalse()
    {
      var unit = await FindUnit();
      Assert.Equal(string.Empty, ImageFilenameHelper.GetTargetPath("image.bin"));
      Assert.False(await Manager.FlashImage(unit, new MemoryStream(new byte[64]), string.Empty));
      Assert.False(await Manager.ActivateImage(unit, "fpga"));

      var unreachable = new FlexDeviceDeviceInfo(IPAddress.Parse("127.0.0.2"), unit.DeviceType, unit.DeviceName, unit.SerialNumber);
      Assert.Null(await Manager.GetLicense(unreachable));
      Assert.False(await Manager.SetLicense(unreachable, License(unit, 1, false)));
      Assert.False(await Manager.Restart(unreachable));
      Assert.Null(await Manager.GetAdditionalInfo(unreachable));

      // A unit that takes the connection and never answers fails the same way once the read times out.
      var silent = new System.Net.Sockets.TcpListener(IPAddress.Parse("127.0.0.4"), 1500);
      silent.Start();
      try
      {
        Assert.Null(await Manager.GetLicense(new FlexDeviceDeviceInfo(IPAddress.Parse("127.0.0.4"), unit.DeviceType, unit.DeviceName, unit.SerialNumber)));
      }
      finally
      {
        silent.Stop();
      }
    }
  }
}
