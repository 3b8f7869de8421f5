/*
 * Turns each command-line argument, a comma-separated list of unsigned integers, into one message
 * and echoes every message back through an ExampleServer over two in-memory queues, then prints
 * the replies; arguments "1,2" and "3" print "1,2" then "3".
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Intel.DAL.Common.Utils;
using Intel.DAL.Services.Rdpi.Private.RdpiTrafficServer;
using Rdpi.Example;

var clientToServer = new MemoryDataStream();
var serverToClient = new MemoryDataStream();
foreach (var arg in args)
{
    clientToServer.Write(arg.Split(',').Select(uint.Parse).ToArray());
}
// Marking input finished lets RecvNext return null once the queue drains, which ends the loop
// below.
clientToServer.DoneWriting();

var server = new ExampleServer();
server.Open(serverToClient, clientToServer);
while (server.RecvNext() is { } message)
{
    server.SendNext(new List<uint[]> { message });
}
while (!serverToClient.IsEndOfStream)
{
    Console.WriteLine(string.Join(",", serverToClient.Read()));
}

namespace Rdpi.Example
{
    public class MemoryDataStream : Queue<uint[]>, IDataStream
    {
        private bool _doneWriting;

        public bool IsEndOfStream => _doneWriting && Count == 0;
        /// <summary>
        /// Dequeue throws on an empty queue, so callers check IsEndOfStream first.
        /// </summary>
        public uint[] Read() => Dequeue();
        public void Write(uint[] data) => Enqueue(data);
        public void DoneWriting() => _doneWriting = true;
    }

    public class ExampleServer : AbstractRdpiServer
    {
        public override void Open(IDataStream serverToClientDs, IDataStream clientToServerDs)
        {
            // Fills the base-class stream fields directly and sets the connection flag.
            _serverToClient = serverToClientDs;
            _clientToServer = clientToServerDs;
            _dataStreamConn = true;
        }
    }
}
