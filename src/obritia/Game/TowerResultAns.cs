/*
 * Answer that carries one uint, bonusBp, as a varint under tag 1. Because the field is required, a
 * value of 0 is still written.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class TowerResultAns
	{
		private uint _bonusBp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"bonusBp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint bonusBp
		{
			get { return _bonusBp; }
			set { _bonusBp = value; }
		}
	}
}
