using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Sytavio.Hardware.Communications;
using Serilog;
using Serilog.Context;

namespace CytaRen.Core.Internal.HwCom
{
  /// <remarks>
  /// https://stackoverflow.com/questions/43921606/best-way-of-handling-tcp-requests-to-server
  /// </remarks>
  public class Service
  {
    /// <summary>
    /// Sends one message per new TCP connection to the device, port 1500 by default.
    /// </summary>
    static readonly ILogger Logger = Log.ForContext<Service>();

    private readonly IPEndPoint remoteEndpoint;

    public Service(IPAddress host, int port = 1500)
    {
      remoteEndpoint = new IPEndPoint(host, port);
    }

    public async Task<RequestResult<TResult>> Request<TResult>(IMessage<TResult> message)
    {
      using (LogContext.PushProperty("IPAddress", remoteEndpoint))
      {
        using (var client = new TcpClient())
        {
          // The wait is bounded by the connect timeout. A connect that does not finish in time is
          // reported as a failure. The wait holds no thread, so many requests can wait at once.
          var connect = client.ConnectAsync(remoteEndpoint.Address, remoteEndpoint.Port);
          await Task.WhenAny(connect, Task.Delay(message.ConnectTimeout));

          if (!client.Connected)
          {
            Logger.Fatal("Failed to connect to client");
            // A failed connect is reported as FcResLibraryNotLoaded, not as a network error.
            return new RequestResult<TResult>(default, ResultType.FcResLibraryNotLoaded);
          }

          NetworkStream stream = client.GetStream();
          stream.ReadTimeout = (int)message.ReadTimeout.TotalMilliseconds;

          Logger.Debug("Send request {request}", message.GetType());
          var requestBytes = message.Request();
          await stream.WriteAsync(requestBytes, 0, requestBytes.Length);

          // The reply buffer is sized to exactly one expected frame, 10 bytes plus the size hint.
          var response = new byte[message.ResponsePayloadSizeHint + MessageBuilder.MessageLengthHeaderAndTrailer];
          // Reads go on until the frame is complete, so a reply split across TCP segments is whole.
          // The stream's ReadTimeout applies to blocking reads only, so the reads are cancelled
          // after ReadTimeout: a peer that never answers gives no bytes.
          using var readTimeout = new CancellationTokenSource(message.ReadTimeout);
          int numBytesReceived = 0;
          try
          {
            int read;
            while (numBytesReceived < response.Length && (read = await stream.ReadAsync(response, numBytesReceived, response.Length - numBytesReceived, readTimeout.Token)) > 0)
              numBytesReceived += read;
          }
          catch (OperationCanceledException)
          {
            numBytesReceived = 0;
          }

          if (numBytesReceived != response.Length)
          {
            Logger.Fatal("Expected response length of {responseLength} but was {resultLength} ", response.Length, numBytesReceived);
            return new RequestResult<TResult>(default, ResultType.FcResInvalidFrame);
          }
          else
          {
            return DecodeResult();
          }

          RequestResult<TResult> DecodeResult()
          {
            var result = MessageBuilder.GetPayloadBytes(message, response, out ResultType resultType);
            // An empty Ok result, such as a nack with no error code, still reaches DecodeResponse
            // with empty data.
            if (result.IsEmpty && resultType != ResultType.FcResOk)
            {
              Logger.Fatal("Request failed with errorcode {resultType} ", resultType);
              return new RequestResult<TResult>(default, resultType);
            }

            return new RequestResult<TResult>(message.DecodeResponse(result), resultType);
          }
        }
      }
    }
  }
}
