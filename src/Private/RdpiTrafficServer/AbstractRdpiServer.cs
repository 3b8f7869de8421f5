/*
 * Base class for RDPI traffic servers that move uint[] blocks over two data streams, which
 * subclasses receive through Open. SendNext writes blocks to the server-to-client stream and
 * RecvNext reads one block from the client-to-server stream. Both only act while _dataStreamConn
 * is set. When the incoming stream ends, RecvNext finishes the outgoing one and clears that flag.
 * Exceptions are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using log4net;

using Intel.DAL.Common.Utils;
using Intel.DAL.Services.Rdpi.Private.TrafficServer.Impl;

namespace Intel.DAL.Services.Rdpi.Private.RdpiTrafficServer
{
    public abstract class AbstractRdpiServer : MarshalByRefObject, IRdpiTrafficServer
    {
        #region Protected members
        protected static readonly ILog _logger = LogManager.GetLogger(typeof(AbstractRdpiServer));

        protected IDataStream _clientToServer;
        protected IDataStream _serverToClient;
        /// <summary>
        /// Gates both directions; RecvNext clears it once the client-to-server stream reaches its
        /// end.
        /// </summary>
        protected bool _dataStreamConn;
        #endregion

        public abstract void Open(IDataStream serverToClientDs, IDataStream clientToServerDs);

        private object _sendDataLock = new object();

        public virtual void SendNext(List<uint[]> data)
        {
            try
            {
                lock (_sendDataLock)
                {
                    foreach (uint[] item in data)
                    {
                        if (_dataStreamConn)
                        {
                            _serverToClient.Write(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.ErrorFormat(e.Message);
            }
        }

        public virtual uint[] RecvNext()
        {
            try
            {
                if (!_dataStreamConn)
                {
                    Thread.Sleep(0);
                    return null;
                }

                if (_clientToServer.IsEndOfStream)
                {
                    // Taking the send lock means no SendNext is mid-write when the outgoing stream
                    // is finished and the flag cleared.
                    lock (_sendDataLock)
                    {
                        _serverToClient.DoneWriting();
                        _dataStreamConn = false;
                    }
                    Thread.Sleep(0);
                    return null;
                }

                return _clientToServer.Read();
            }
            catch (Exception e)
            {
                _logger.ErrorFormat(e.Message);
            }
            // Null is returned when not connected, at end of stream and after an error.
            return null;
        }
    }
}
