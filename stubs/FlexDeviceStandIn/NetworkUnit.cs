// Stand-in for a network unit (a device): answers the HwCom frames that CytaRen.Core sends over TCP
// (version, hardware configuration, licence read and write, CPU reset, erase and download of the
// firmware and FPGA areas). It keeps the written licence words and flashed images in memory.
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace FlexDeviceStandIn
{
  /// <summary>
  /// Frame: F0 5A, u16 length of the whole frame, category, code, 00 00, data, A5 0F; all numbers
  /// big-endian. An ack carries code | 0x40, a nack code | 0x80 with a u16 error code, padded with
  /// zeros to the size of the ack so that the client reads it in one go.
  /// </summary>
  public class NetworkUnit
  {
    public const ushort ErrorUnknownRequest = 0x0101;
    public const ushort ErrorBadData = 0x0102;
    public const ushort ErrorNotErased = 0x0103;

    /// <summary>
    /// Flash targets by their number on the wire.
    /// </summary>
    public static readonly string[] Targets = { "firmware", "fpga", "fpga2" };

    private TcpListener listener;

    public IPAddress Address { get; set; } = IPAddress.Loopback;
    public int Port { get; set; } = 1500;
    public ushort DeviceType { get; set; } = 23;
    public ulong SerialNumber { get; set; } = 30010150240012;
    public ushort CpldVersion1 { get; set; } = 1;
    public ushort CpldVersion2 { get; set; } = 1;
    public bool InternalSdCard { get; set; } = true;
    public bool ExternalSdCard { get; set; }
    public byte[] TinyTypes { get; set; } = { 1, 2, 2, 14 };
    public Version FirmwareVersion { get; set; } = new Version(1, 0, 0, 0);
    public TextWriter Log { get; set; } = TextWriter.Null;

    /// <summary>
    /// The four licence keys as the last licence write gave them.
    /// </summary>
    public ulong[] LicenseKeys { get; } = new ulong[4];

    /// <summary>
    /// Flashed images by target name; an erase starts an empty one.
    /// </summary>
    public ConcurrentDictionary<string, byte[]> Images { get; } = new ConcurrentDictionary<string, byte[]>();

    /// <summary>
    /// Starts listening; with port 0 a free port is taken and Port tells it.
    /// </summary>
    public void Start()
    {
      listener = new TcpListener(Address, Port);
      listener.Start();
      Port = ((IPEndPoint)listener.LocalEndpoint).Port;
      // On the pool, so the accept loop never waits for the caller's synchronization context.
      _ = Task.Run(() => AcceptAsync(listener));
    }

    public void Stop() => listener?.Stop();

    private async Task AcceptAsync(TcpListener tcpListener)
    {
      while (true)
      {
        TcpClient client;
        try
        {
          client = await tcpListener.AcceptTcpClientAsync();
        }
        catch (Exception)
        {
          return; // stopped
        }
        _ = Task.Run(() => ServeAsync(client));
      }
    }

    private async Task ServeAsync(TcpClient client)
    {
      using (client)
      {
        client.NoDelay = true;
        var stream = client.GetStream();
        try
        {
          while (true)
          {
            var header = new byte[4];
            await stream.ReadExactlyAsync(header);
            if (header[0] != 0xF0 || header[1] != 0x5A || BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) < 10)
            {
              Log.WriteLine("Wrong frame start {0}", Convert.ToHexString(header));
              await stream.WriteAsync(Nack(0, 0, ErrorBadData, 2));
              return;
            }
            var frame = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2))];
            header.CopyTo(frame, 0);
            await stream.ReadExactlyAsync(frame.AsMemory(4));
            var reply = Answer(frame);
            await stream.WriteAsync(reply);
          }
        }
        catch (Exception e) when (e is EndOfStreamException || e is IOException)
        {
          // The client closed the connection.
        }
      }
    }

    /// <summary>
    /// The whole reply to one request frame.
    /// </summary>
    public byte[] Answer(byte[] frame)
    {
      byte category = frame[4];
      byte code = (byte)(frame[5] & 0x3F);
      int size = ReplySize(category, code);
      var data = frame.AsSpan(8, frame.Length - 10);
      Log.WriteLine("Request {0:X2}/{1:X2} with {2} data bytes", category, code, data.Length);

      if (frame[^2] != 0xA5 || frame[^1] != 0x0F)
      {
        return Nack(category, code, ErrorBadData, size);
      }

      switch ((category, code))
      {
        case (0x00, 0x01): // version
          if (data.Length != 0)
            return Nack(category, code, ErrorBadData, size);
          return Ack(category, code, new[] { (byte)FirmwareVersion.Major, (byte)FirmwareVersion.Minor, (byte)FirmwareVersion.Build, (byte)FirmwareVersion.Revision });

        case (0x03, 0x01): // hardware configuration
          if (data.Length != 0)
            return Nack(category, code, ErrorBadData, size);
          var config = new byte[19];
          BinaryPrimitives.WriteUInt16BigEndian(config.AsSpan(0), DeviceType);
          BinaryPrimitives.WriteUInt64BigEndian(config.AsSpan(2), SerialNumber);
          BinaryPrimitives.WriteUInt16BigEndian(config.AsSpan(10), CpldVersion1);
          BinaryPrimitives.WriteUInt16BigEndian(config.AsSpan(12), CpldVersion2);
          config[14] = (byte)((InternalSdCard ? 1 : 0) | (ExternalSdCard ? 2 : 0));
          TinyTypes.CopyTo(config, 15);
          return Ack(category, code, config);

        case (0x03, 0x03): // licence read
          if (data.Length != 0)
            return Nack(category, code, ErrorBadData, size);
          return Ack(category, code, LicenseReply());

        case (0x01, 0x0B): // licence write: per key its low and its high 32-bit half
          if (data.Length != 32)
            return Nack(category, code, ErrorBadData, size);
          for (int i = 0; i < 4; i++)
          {
            LicenseKeys[i] = (ulong)BinaryPrimitives.ReadUInt32BigEndian(data.Slice(8 * i + 4)) << 32 | BinaryPrimitives.ReadUInt32BigEndian(data.Slice(8 * i));
          }
          return Ack(category, code, new byte[2]);

        case (0x04, 0x03): // CPU reset: memory is kept
          if (data.Length != 0)
            return Nack(category, code, ErrorBadData, size);
          return Ack(category, code, new byte[2]);

        case (0x02, 0x10): // erase: u8 target
          if (data.Length != 1 || data[0] >= Targets.Length)
            return Nack(category, code, ErrorBadData, size);
          Images[Targets[data[0]]] = Array.Empty<byte>();
          return Ack(category, code, new byte[2]);

        case (0x02, 0x01): // download firmware: u8 target 0, u32 offset, chunk
        case (0x02, 0x02): // download FPGA: u8 target 1 or 2, u32 offset, chunk
          if (data.Length < 5 || (code == 0x01 ? data[0] != 0 : data[0] != 1 && data[0] != 2))
            return Nack(category, code, ErrorBadData, size);
          if (!Images.TryGetValue(Targets[data[0]], out var image))
            return Nack(category, code, ErrorNotErased, size);
          uint offset = BinaryPrimitives.ReadUInt32BigEndian(data.Slice(1));
          var chunk = data.Slice(5);
          if (offset + chunk.Length > image.Length)
            Array.Resize(ref image, (int)offset + chunk.Length);
          chunk.CopyTo(image.AsSpan((int)offset));
          Images[Targets[data[0]]] = image;
          return Ack(category, code, new byte[2]);

        default:
          return Nack(category, code, ErrorUnknownRequest, size);
      }
    }

    /// <summary>
    /// The unit keeps the serial out of its licence reply: of the key bytes (little-endian) every
    /// fourth one, starting with the first, is left out. The other 24 go as six words, each
    /// sent big-endian with its bytes reversed.
    /// </summary>
    private byte[] LicenseReply()
    {
      var kept = LicenseKeys.SelectMany(BitConverter.GetBytes).Where((b, i) => i % 4 != 0).ToArray();
      var reply = new byte[24];
      for (int w = 0; w < 6; w++)
      {
        for (int b = 0; b < 4; b++)
        {
          reply[4 * w + b] = kept[4 * w + 3 - b];
        }
      }
      return reply;
    }

    private static int ReplySize(byte category, byte code)
    {
      switch ((category, code))
      {
        case (0x00, 0x01): return 4;
        case (0x03, 0x01): return 19;
        case (0x03, 0x03): return 24;
        default: return 2;
      }
    }

    private static byte[] Frame(byte category, byte code, ReadOnlySpan<byte> data, int size)
    {
      var frame = new byte[size];
      frame[0] = 0xF0;
      frame[1] = 0x5A;
      BinaryPrimitives.WriteUInt16BigEndian(frame.AsSpan(2), (ushort)(10 + data.Length));
      frame[4] = category;
      frame[5] = code;
      data.CopyTo(frame.AsSpan(8));
      frame[8 + data.Length] = 0xA5;
      frame[9 + data.Length] = 0x0F;
      return frame;
    }

    private static byte[] Ack(byte category, byte code, byte[] data) => Frame(category, (byte)(code | 0x40), data, 10 + data.Length);

    private static byte[] Nack(byte category, byte code, ushort error, int replySize)
    {
      var data = new byte[2];
      BinaryPrimitives.WriteUInt16BigEndian(data, error);
      return Frame(category, (byte)(code | 0x80), data, 10 + replySize);
    }
  }
}
