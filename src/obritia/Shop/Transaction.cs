/*
 * Purchase transaction record stored in SavedTransactions. It holds a State together with the
 * order id, product id, signature, developer payload and original JSON strings. All six members
 * are required and written every time.
 */
namespace obritia.Shop
{
	[global::ProtoBuf.ProtoContractAttribute()]
	public class Transaction
	{

		/// <summary>
		/// States are numbered 0 to 10 and serialized as those numbers, so renumbering one would
		/// misread records already saved.
		/// </summary>
		public enum State
		{

			/// <summary>
			/// e_Begin is 0, which is also the initial value of a new Transaction's state.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name = @"e_Begin", Value = 0)]
			e_Begin = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"e_Purchasing", Value = 1)]
			e_Purchasing = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"e_PurchaseFailed", Value = 2)]
			e_PurchaseFailed = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"e_PurchaseCanceled", Value = 3)]
			e_PurchaseCanceled = 3,
			[global::ProtoBuf.ProtoEnum(Name = @"e_Verifying", Value = 4)]
			e_Verifying = 4,
			[global::ProtoBuf.ProtoEnum(Name = @"e_VerifyFailed", Value = 5)]
			e_VerifyFailed = 5,
			[global::ProtoBuf.ProtoEnum(Name = @"e_VerifyOK", Value = 6)]
			e_VerifyOK = 6,
			[global::ProtoBuf.ProtoEnum(Name = @"e_VerifyHack", Value = 7)]
			e_VerifyHack = 7,
			[global::ProtoBuf.ProtoEnum(Name = @"e_Consuming", Value = 8)]
			e_Consuming = 8,
			[global::ProtoBuf.ProtoEnum(Name = @"e_ConsumeOK", Value = 9)]
			e_ConsumeOK = 9,
			[global::ProtoBuf.ProtoEnum(Name = @"e_ConsumeFailed", Value = 10)]
			e_ConsumeFailed = 10

		}

		/// <summary>
		/// The backing fields use a double underscore because the public properties themselves
		/// begin with one.
		/// </summary>
		private obritia.Shop.Transaction.State __state;
		private string __orderId;
		private string __productId;
		private string __signature;
		private string __developerPayload;
		private string __originalJson;
		/// <summary>
		/// The Name attributes keep the leading underscore, so name-based tooling sees _state,
		/// _orderId and so on, not the backing field names.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public obritia.Shop.Transaction.State _state
		{
			get { return __state; }
			set { __state = value; }
		}
		/// <summary>
		/// Strings are length-prefixed; the five string members are tagged 2 to 6 in declaration
		/// order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"_orderId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string _orderId
		{
			get { return __orderId; }
			set { __orderId = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"_productId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string _productId
		{
			get { return __productId; }
			set { __productId = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"_signature", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string _signature
		{
			get { return __signature; }
			set { __signature = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"_developerPayload", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string _developerPayload
		{
			get { return __developerPayload; }
			set { __developerPayload = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"_originalJson", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string _originalJson
		{
			get { return __originalJson; }
			set { __originalJson = value; }
		}
	}
}
