/*
 * One-way stream of uint arrays; writers end it with DoneWriting.
 */
namespace Intel.DAL.Common.Utils
{
    public interface IDataStream
    {
        bool IsEndOfStream { get; }
        uint[] Read();
        void Write(uint[] data);
        void DoneWriting();
    }
}
