/*
 * A server attaches to two data streams, one per direction.
 */
using Intel.DAL.Common.Utils;

namespace Intel.DAL.Services.Rdpi.Private.RdpiTrafficServer
{
    public interface IRdpiServer
    {
        void Open(IDataStream serverToClientDs, IDataStream clientToServerDs);
    }
}
