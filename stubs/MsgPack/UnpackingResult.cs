// Stand-in for MsgPack.Cli's UnpackingResult<T> (namespace MsgPack): the value an Unpacking method read.
// Written for this tree.
namespace MsgPack
{
    public struct UnpackingResult<T>
    {
        internal UnpackingResult(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
