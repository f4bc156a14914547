/*
 * Tests the device manager's card side: the additional info it reports for each card type, its
 * refusal of bad flash and activate locations, and the parser's rejection of malformed .fwf files.
 * FwfFile builds well-formed .fwf streams for any test that needs one, padding each image with
 * bytes seeded by its device id. The malformed-file theory writes its own single-image stream
 * instead. The two tests that call Find rely on the default cards and look them up by device type.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CytaRen.Core;
using CytaRen.Tests.FlexCard;
using Xunit;

namespace CytaRen.Tests.Core
{
  /// <summary>
  /// These change the cards' licences and slots, so they run with the card API's tests.
  /// </summary>
  [Collection(FlexCardCollection.Name)]
  public class CardManagerTests : DeviceManagerTestBase
  {
    /// <summary>
    /// A null fixture means these tests reach no network unit, so Find can only ever match one of
    /// the cards.
    /// </summary>
    public CardManagerTests() : base(null)
    {
    }

    /// <summary>
    /// A .fwf file: "FWF1", u32 count, per image u32 device id, u32 name length, name, u32 data
    /// length, data; the data starts with version and CC count words.
    /// </summary>
    internal static MemoryStream FwfFile(params (int deviceId, string name, int[] words, int length)[] images)
    {
      var stream = new MemoryStream();
      var writer = new BinaryWriter(stream);
      writer.Write(Encoding.ASCII.GetBytes("FWF1"));
      writer.Write(images.Length);
      foreach (var (deviceId, name, words, length) in images)
      {
        writer.Write(deviceId);
        writer.Write(Encoding.UTF8.GetByteCount(name));
        writer.Write(Encoding.UTF8.GetBytes(name));
        var data = new byte[length];
        // Seeding Random with the device id fills each image with the same bytes on every run for
        // that id; the words then overwrite its start.
        new Random(deviceId).NextBytes(data);
        // BlockCopy counts bytes, so the words take 4 bytes each and are cut at the image length.
        // For example, 3 words (12 bytes) into a 10-byte image copy only 10 bytes.
        Buffer.BlockCopy(words, 0, data, 0, Math.Min(words.Length * 4, length));
        writer.Write(length);
        writer.Write(data);
      }
      // Rewinds to the magic so a reader starts at the beginning of the file.
      stream.Position = 0;
      return stream;
    }

    [Fact]
    public async Task AdditionalInfo_SlotsAndTransceivers()
    {
      // Device type 9 is the card with 8 slots; its slot ids run 1 to 8, and the factory image is
      // reported apart from them.
      var pmc = Assert.IsAssignableFrom<IFlexCardAdditionalDeviceInfo>(await Manager.GetAdditionalInfo(await Find(9)));
      Assert.Equal(new Version(1, 0, 0, 0), pmc.FactoryImage.Version);
      Assert.Equal(Enumerable.Range(1, 8).Select(x => (uint)x), pmc.FirmwareSlots.Select(x => x.SlotId));
      Assert.Equal(new[] { "1 FlexRay", "2 CAN", "3 CAN FD", "4 Automotive Ethernet" }, pmc.TinyAssignments.Select(x => $"{x.Slot} {x.Name}"));

      // Type 14 lists no transceivers.
      var usb = Assert.IsAssignableFrom<IFlexCardAdditionalDeviceInfo>(await Manager.GetAdditionalInfo(await Find(14)));
      Assert.Equal(new uint[] { 1, 2 }, usb.FirmwareSlots.Select(x => x.SlotId));
      Assert.Empty(usb.TinyAssignments);
    }

    [Fact]
    public async Task FlashAndActivate_RejectSlotOutOfRangeAndUnparsableLocation()
    {
      var pmc = await Find(9);
      var usb = await Find(14);
      var image = new MemoryStream(new byte[64]);

      // Each call must fail: slot 9 is past type 9's 8 slots, slot 3 is past type 14's 2, and
      // "slot 1" is the unparsable location.
      Assert.False(await Manager.FlashImage(pmc, image, "9"));
      Assert.False(await Manager.FlashImage(usb, image, "3"));
      Assert.False(await Manager.FlashImage(pmc, image, "slot 1"));
      Assert.False(await Manager.ActivateImage(pmc, "slot 1"));
    }

    /// <summary>
    /// Each row breaks a single-image file in one way: the magic, a count claiming a second image
    /// that is absent, a data length of 100, or a data length of 128 with only 64 bytes written.
    /// </summary>
    [Theory]
    [InlineData("FWF2", 1, 64, 64)]
    [InlineData("FWF1", 2, 64, 64)]
    [InlineData("FWF1", 1, 100, 100)]
    [InlineData("FWF1", 1, 128, 64)]
    public void FwfParser_MalformedFile_Throws(string magic, int count, int length, int dataBytes)
    {
      var stream = new MemoryStream();
      var writer = new BinaryWriter(stream);
      writer.Write(Encoding.ASCII.GetBytes(magic));
      writer.Write(count);
      // Device id 9, then a name length of 1 followed by the single name byte.
      writer.Write(9);
      writer.Write(1);
      writer.Write((byte)'x');
      writer.Write(length);
      writer.Write(new byte[dataBytes]);
      stream.Position = 0;

      var error = Record.Exception(() => new FwfParser(stream));
      // A cut-off stream can end in the reader's EndOfStreamException rather than
      // InvalidDataException, so either one passes; a null error means nothing was thrown.
      Assert.True(error is InvalidDataException || error is EndOfStreamException, error?.ToString());
    }
  }
}
