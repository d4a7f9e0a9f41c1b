/*
 * Carries one float, restTime, as a required fixed four-byte field under tag 1.
 */
namespace obritia.Game
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class TimeSyncNoti
	{
		private float _restTime;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"restTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public float restTime
		{
			get { return _restTime; }
			set { _restTime = value; }
		}
	}
}
