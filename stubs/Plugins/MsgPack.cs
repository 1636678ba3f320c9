// Stand-in for the MsgPack library's ObjectPacker: Pack/Unpack write and read MessagePack through the
// MessagePack package (contractless, so plain classes and collections need no attributes).
using MessagePack;
using MessagePack.Resolvers;

namespace MsgPack
{
	public class ObjectPacker
	{
		static readonly MessagePackSerializerOptions s_Options = ContractlessStandardResolver.Options;

		public byte[] Pack(object o)
		{
			return MessagePackSerializer.Serialize(o.GetType(), o, s_Options);
		}

		public T Unpack<T>(byte[] buf)
		{
			return MessagePackSerializer.Deserialize<T>(buf, s_Options);
		}
	}
}
