/*
 * Adds sending of uint[] block batches and receiving of single blocks to IRdpiServer.
 */
using System.Collections.Generic;
using Intel.DAL.Services.Rdpi.Private.RdpiTrafficServer;

namespace Intel.DAL.Services.Rdpi.Private.TrafficServer.Impl
{
    public interface IRdpiTrafficServer : IRdpiServer
    {
        void SendNext(List<uint[]> data);
        uint[] RecvNext();
    }
}
