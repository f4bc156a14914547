using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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

    /// <summary>
    /// Looking up the fixture unit's device type makes Find return the unit rather than a card.
    /// </summary>
    private Task<IDeviceInfo> FindUnit() => Find(Fixture.Unit.DeviceType);

    [Fact]
    public async Task AdditionalInfo_CpldSdCardsAndTransceivers()
    {
      var info = Assert.IsAssignableFrom<IFlexDeviceAdditionalDeviceInfo>(await Manager.GetAdditionalInfo(await FindUnit()));

      // 3 and 4 are the CPLD values the fixture gives its unit when it is built.
      Assert.Equal(3, info.CpldVersion1);
      Assert.Equal(4, info.CpldVersion2);
      Assert.True(info.InternalSdCard);
      Assert.False(info.ExternalSdCard);
      Assert.Equal(new[] { "1 FlexRay", "2 CAN", "3 CAN", "4 CAN FD" }, info.TinyAssignments.Select(x => $"{x.Slot} {x.Name}"));
    }

    [Fact]
    public async Task AdditionalInfo_ReplyInTwoSegmentsIsRead_ExtendedNackFails()
    {
      var split = await AdditionalInfoFrom(async (stream, request) =>
      {
        // This unit object only builds the reply bytes for the request; it is never started.
        var reply = new FlexDeviceStandIn.NetworkUnit { CpldVersion1 = 7 }.Answer(request);
        // Splitting the reply after 5 bytes with a 100 ms gap makes the manager keep reading until
        // the frame is complete.
        await stream.WriteAsync(reply.AsMemory(0, 5));
        await Task.Delay(100);
        await stream.WriteAsync(reply.AsMemory(5));
      });
      var extendedNack = await AdditionalInfoFrom(async (stream, request) =>
      {
        request[^1] = 0; // a broken trailer gets a nack with an error code
        var reply = new FlexDeviceStandIn.NetworkUnit().Answer(request);
        // Setting bits 0xC0 in byte 5 gives the extended nack form, which the manager must turn
        // into a null result.
        reply[5] |= 0xC0;
        await stream.WriteAsync(reply);
      });

      Assert.Equal(7, Assert.IsAssignableFrom<IFlexDeviceAdditionalDeviceInfo>(split).CpldVersion1);
      Assert.Null(extendedNack);
    }

    /// <summary>
    /// Asks a unit at 127.0.0.5 for its additional info; the unit reads the request frame and answers with the given step.
    /// </summary>
    private async Task<IAdditionalDeviceInfo> AdditionalInfoFrom(Func<NetworkStream, byte[], Task> answer)
    {
      var listener = new TcpListener(IPAddress.Parse("127.0.0.5"), 1500);
      listener.Start();
      try
      {
        var unit = Task.Run(async () =>
        {
          using var client = await listener.AcceptTcpClientAsync();
          // Exactly 10 bytes are read before answering, so the reply is sent only after the whole
          // request frame has arrived.
          var request = new byte[10];
          await client.GetStream().ReadExactlyAsync(request);
          await answer(client.GetStream(), request);
        });
        // The device info is built directly rather than scanned, pointing at the listener's
        // address.
        var info = await Manager.GetAdditionalInfo(new FlexDeviceDeviceInfo(IPAddress.Parse("127.0.0.5"), 23, "unit", 1));
        // Awaiting the listener task surfaces any exception thrown by the answer step.
        await unit;
        return info;
      }
      finally
      {
        listener.Stop();
      }
    }

    [Theory]
    [InlineData("image.s19", "firmware")]
    [InlineData("image.FPGA2", "fpga2")]
    public async Task FlashImage_UnitHoldsWholeFileForItsTarget(string fileName, string target)
    {
      // More than two chunks of a frame.
      var data = new byte[150001];
      // 150001 random bytes, seeded so that every run sends the same data.
      new Random(1).NextBytes(data);
      // The GUID prefix keeps the file name unique, while the suffix still selects the target.
      var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + fileName);
      File.WriteAllBytes(path, data);
      try
      {
        var location = ImageFilenameHelper.GetTargetPath(path);
        Assert.Equal(target, location);
        Assert.True(await Manager.FlashImage(await FindUnit(), File.OpenRead(path), location));
        // The unit keeps the received bytes for each target, so equality shows that every chunk
        // arrived in order.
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
      // An unrecognised extension gives an empty location, and flashing with it must fail;
      // activating "fpga" is refused by this unit as well.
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
