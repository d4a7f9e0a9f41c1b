/// <summary>
/// Keeps values scrambled while they sit in memory. The key is new on every run, so encoded
/// values must never be stored; Decode(Encode(v)) == v for every v.
/// </summary>
public class SimpleMemoryEncoder
{
	uint _key = (uint)new System.Random().Next();

	public uint Encode(uint value)
	{
		uint v = value ^ _key;
		return (v << 13) | (v >> 19);
	}

	public uint Decode(uint value)
	{
		uint v = (value >> 13) | (value << 19);
		return v ^ _key;
	}
}
