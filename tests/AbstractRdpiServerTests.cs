/*
 * Checks an ExampleServer against in-memory streams: sends and receives have no effect before
 * Open, receiving returns null once input is finished and drained, and null streams cause logged
 * errors rather than exceptions.
 */
using System.Collections.Generic;

using Rdpi.Example;
using Xunit;

namespace Rdpi.Tests
{
    public class AbstractRdpiServerTests
    {
        private MemoryDataStream _serverToClient = new();
        private MemoryDataStream _clientToServer = new();
        private ExampleServer _server = new();
        private List<uint[]> _batch = new() { new uint[] { 1, 2 }, new uint[] { 3 } };

        [Fact]
        public void SendNext()
        {
            _server.SendNext(_batch);
            _server.Open(_serverToClient, _clientToServer);
            // Only this second send, made after Open, is expected to reach the stream.
            _server.SendNext(_batch);
            Assert.Equal(_batch, _serverToClient);
        }

        [Fact]
        public void RecvNext()
        {
            Assert.Null(_server.RecvNext());
            _batch.ForEach(_clientToServer.Write);
            _clientToServer.DoneWriting();
            _server.Open(_serverToClient, _clientToServer);
            Assert.Equal(_batch, new[] { _server.RecvNext(), _server.RecvNext() });
            Assert.Null(_server.RecvNext());
            // Once input has ended, this send is expected to write nothing and leave the output
            // marked done.
            _server.SendNext(_batch);
            Assert.True(_serverToClient.IsEndOfStream);
        }

        [Fact]
        public void StreamErrorsAreLoggedNotThrown()
        {
            var appender = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(appender);
            _server.Open(null, null);
            _server.SendNext(_batch);
            Assert.Null(_server.RecvNext());
            // One logged event each for the failed send and the failed receive.
            Assert.Equal(2, appender.GetEvents().Length);
        }
    }
}
